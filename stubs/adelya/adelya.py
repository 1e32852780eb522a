#!/usr/bin/env python3
"""Stand-in for the Adelya loyalty web API that the Adelya loyalty class calls.

Usage: python3 adelya.py <port>   (listens on 127.0.0.1; set config.ini [loyalty] url to
http://127.0.0.1:<port>/apiv1/webapi.do).

Every call carries Basic credentials "apiKey;login:password" and a json_data parameter, in the
query or in a form body; the answer is always 200 with an ApiReturn (code OK, or ERROR with
errorCode and errorMessage). GET with {"FidelityCriteria": {"CardNumber"}} or {"Id"} answers the
member (FidelityMember). PUT with {"FidelityCriteria": {...}} makes a member with a new card
number from the fields it receives, active (criteria cn1 1) unless it sends cn1, and answers its
id. PUT with {"FidelityTransaction": {...}}: "addCA" adds the sale (Montant) to the member's
turnover and one point per whole euro; "addCredit" adds Montant (negative to spend) to the
member's credit, which may not fall below 0.
"""
import base64
import json
import sys
from datetime import datetime
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs

MEMBERS = {}
TRANSACTIONS = []


class Adelya(BaseHTTPRequestHandler):
    def answer(self, body, code="OK", **fields):
        data = json.dumps(dict(body, ApiReturn=dict(fields, code=code))).encode()
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def error(self, code, message):
        self.answer({}, "ERROR", errorCode=code, errorMessage=message)

    def request_data(self):
        """The json_data parameter, or None without valid credentials."""
        try:
            key, _, account = base64.b64decode(self.headers.get("Authorization", "")[6:]).decode().partition(";")
            login, _, password = account.partition(":")
        except ValueError:
            return None
        if not (key and login and password):
            return None
        form = parse_qs(self.path.partition("?")[2])
        form.update(parse_qs(self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode()))
        return json.loads(form.get("json_data", ["{}"])[0])

    def do_GET(self):
        data = self.request_data()
        if data is None:
            return self.error("AUTH", "bad credentials")
        criteria = data.get("FidelityCriteria", {})
        for member in MEMBERS.values():
            if member["id"] == str(criteria.get("Id")) or member["cardnumber"] == criteria.get("CardNumber"):
                return self.answer({"FidelityMember": member})
        self.error("NOT_FOUND", "member not found")

    def do_PUT(self):
        data = self.request_data()
        if data is None:
            return self.error("AUTH", "bad credentials")
        if "FidelityCriteria" in data:
            criteria = data["FidelityCriteria"]
            member_id = str(len(MEMBERS) + 1)
            address = criteria.get("Address") or {}
            MEMBERS[member_id] = {
                "id": member_id, "actif": 1, "cardnumber": f"2900{int(member_id):09d}",
                "dateCreate": datetime.now().isoformat(timespec="seconds"), "gender": criteria.get("GenderCode"),
                "name": criteria.get("LastName"), "firstname": criteria.get("FirstName"),
                "email": criteria.get("Email"), "mobile": criteria.get("Mobile"), "birthday": criteria.get("cn72"),
                "address": {"zip": address.get("ZipCode"), "town": address.get("City")},
                "nbPoint": 0, "cumulPoint": 0, "nbCredit": 0.0, "cumulCredit": 0.0, "montantCA": 0.0, "cumulCA": 0.0,
                "criteria": {"cn1": 1, **{k: v for k, v in criteria.items() if k.startswith("cn")}}}
            return self.answer({}, id=member_id)
        transaction = data.get("FidelityTransaction", {})
        member = MEMBERS.get(str((transaction.get("Member") or {}).get("Id")))
        if member is None:
            return self.error("NOT_FOUND", "member not found")
        amount = transaction.get("Montant") or 0
        if transaction.get("Action") == "addCA":
            member["montantCA"] = amount
            member["cumulCA"] += amount
            member["nbPoint"] += int(amount)
            member["cumulPoint"] += int(amount)
        elif transaction.get("Action") == "addCredit":
            if member["nbCredit"] + amount < 0:
                return self.error("CREDIT", "not enough credit")
            member["nbCredit"] += amount
            member["cumulCredit"] += max(amount, 0)
        else:
            return self.error("ACTION", "unknown action")
        TRANSACTIONS.append(transaction)
        self.answer({}, id=str(len(TRANSACTIONS)))

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Adelya).serve_forever()
