#!/usr/bin/env python3
"""Stand-in for a Yavin card terminal's local payment API, which YavinLocal calls.

Usage: python3 yavin.py <port>   (listens on 127.0.0.1; point the kiosk at it with config.ini
[terminal] port = 127.0.0.1:<port>, or the Params row TER_PORT).

POST /localapi/v1/payment/ takes the payment form (amount in cents, currency, cartId, reference...)
and answers once the card is read, from what it received: an amount from 0.01 up to 1000.00 is
approved (status "ok"), any other is refused (status "ko"); both answers carry
a transaction id, a card token and the customer's slip with the amount, the currency, the cart
reference and the transaction id. A form without an amount answers 400, another path 404.
"""
import json
import secrets
import sys
from email.parser import BytesParser
from email.policy import HTTP
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit


class Yavin(BaseHTTPRequestHandler):
    def answer(self, status, body):
        data = json.dumps(body).encode()
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def form(self):
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        head = b"Content-Type: " + self.headers.get("Content-Type", "").encode() + b"\r\n\r\n"
        message = BytesParser(policy=HTTP).parsebytes(head + body)
        if not message.is_multipart():
            return {}
        return {part.get_param("name", header="content-disposition"): part.get_content().strip() for part in message.iter_parts()}

    def do_POST(self):
        if urlsplit(self.path).path.rstrip("/") != "/localapi/v1/payment":
            return self.answer(404, {"status": "ko", "message": "NOT_FOUND"})
        form = self.form()
        amount = form.get("amount", "")
        if not amount.isdigit():
            return self.answer(400, {"status": "ko", "message": "AMOUNT_MISSING"})
        cents = int(amount)
        approved = 0 < cents <= 100000
        transaction = secrets.token_hex(8)
        slip = "\n".join([
            "CARTE BANCAIRE",
            "MONTANT %d,%02d %s" % (cents // 100, cents % 100, form.get("currency", "EUR")),
            "COMMANDE %s" % form.get("reference", form.get("cartId", "")),
            "TRANSACTION %s" % transaction,
            "PAIEMENT ACCEPTE" if approved else "PAIEMENT REFUSE",
        ])
        self.answer(200, {
            "status": "ok" if approved else "ko",
            "transactionId": transaction,
            "cardToken": secrets.token_hex(8),
            "clientTicket": slip,
        })

    def log_message(self, format, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Yavin).serve_forever()
