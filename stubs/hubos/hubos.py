#!/usr/bin/env python3
"""Stand-in for the HUBOS order and licence hub that ServiceHUBOS and ServiceLicense call.

Usage: python3 hubos.py <port>   (listens on 127.0.0.1; set the Params row HUBOS_URL to
http://127.0.0.1:<port>).

As an order hub it answers from what it receives: POST /api/token hands a bearer token to a
login with a user name and a password; POST .../licenses/{license}/shops/{shop}/tickets takes a
ticket from a holder of such a token (202) and keeps it, and GET on the same path lists the
tickets kept for that licence and shop; PUT /api/v1/terminal/{terminal} takes the terminal's
version report. As a licence server it always refuses: the terminal activation, the licence
look-up and the serial number look-up answer an error.
"""
import json
import secrets
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

TOKENS = set()
TICKETS = {}


class Hubos(BaseHTTPRequestHandler):
    def answer(self, status, body=None, headers=()):
        data = b"" if body is None else (body if isinstance(body, bytes) else json.dumps(body).encode())
        self.send_response(status)
        for name, value in headers:
            self.send_header(name, value)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def refuse(self, status, message):
        self.answer(status, {"Code": status, "Message": message, "Description": self.path})

    def body(self):
        return self.rfile.read(int(self.headers.get("Content-Length") or 0))

    def authorised(self):
        auth = self.headers.get("Authorization", "")
        return auth.startswith("Bearer ") and auth[7:] in TOKENS

    def route(self):
        parts = urlsplit(self.path)
        return [p for p in parts.path.split("/") if p], parse_qs(parts.query, keep_blank_values=True)

    def do_POST(self):
        path, _ = self.route()
        if path == ["api", "token"]:
            form = parse_qs(self.body().decode())
            if not form.get("username") or not form.get("password"):
                return self.refuse(401, "BAD_CREDENTIALS")
            token = secrets.token_hex(16)
            TOKENS.add(token)
            return self.answer(200, {"token": token})
        if len(path) == 7 and path[:3] == ["api", "v1", "licenses"] and path[4] == "shops" and path[6] == "tickets":
            if not self.authorised():
                return self.answer(401, b"", [("WWW-Authenticate", "Bearer")])
            try:
                ticket = json.loads(self.body())
            except ValueError:
                return self.refuse(400, "TICKET_NOT_JSON")
            TICKETS.setdefault((path[3], path[5]), []).append(ticket)
            return self.answer(202)
        self.refuse(404, "NOT_FOUND")

    def do_GET(self):
        path, _ = self.route()
        if len(path) == 7 and path[:3] == ["api", "v1", "licenses"] and path[4] == "shops" and path[6] == "tickets":
            return self.answer(200, TICKETS.get((path[3], path[5]), []))
        if path[:3] == ["api", "v1", "terminal"]:
            return self.refuse(403, "TERMINAL_NOT_ACTIVATED")
        if path[:3] == ["api", "v1", "licenses"]:
            return self.refuse(404, "LICENSE_NOT_FOUND")
        self.refuse(404, "NOT_FOUND")

    def do_PUT(self):
        path, query = self.route()
        if len(path) == 4 and path[:3] == ["api", "v1", "terminal"] and query.get("terminalSerialNumber") is not None:
            return self.answer(200)
        self.refuse(404, "NOT_FOUND")

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Hubos).serve_forever()
