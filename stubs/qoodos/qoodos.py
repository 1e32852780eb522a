#!/usr/bin/env python3
"""Stand-in for the Qoodos loyalty service that the Qoodos loyalty class calls.

Usage: python3 qoodos.py <port>   (listens on 127.0.0.1; set config.ini [loyalty] url to
http://127.0.0.1:<port>/).

A franchise is registered with POST /franchises, the service's back office that the kiosk never
calls: {"manager", "password", "client_id", "client_secret", "shops": [{"id", "name", "devices":
[{"id", "name"}]}], "rewards": [{"id", "title", "points", "value", "type", ...}]}. POST
/oauth/access_token (password grant) hands a token to the franchise whose application
(client_id, client_secret) and manager (username, password) it receives. Every other call needs
that bearer token and works within its franchise: POST /users makes a member with a card and
answers it, GET /users/{id} answers it under "data"; GET /users?qrcode= lists the members holding
that card, whatever its case, under "data", with their points (balance) and the franchise's
rewards, available when the balance covers their points; POST /checkins from a device of the
franchise adds one point per whole euro of its amount to the member's balance and takes off the
points of the rewards it redeems (reward_ids), answering its id, the new balance (total) and the
value redeemed (cash_back); the points it is sent (the kitty the kiosk used) are kept with the
check-in, not credited; GET
/franchises?manager= lists that manager's franchise with its shops and devices.
"""
import json
import secrets
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs

FRANCHISES = []
TOKENS = {}


class Qoodos(BaseHTTPRequestHandler):
    def answer(self, status, body):
        data = json.dumps(body).encode()
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def route(self):
        path, _, query = self.path.partition("?")
        return [p for p in path.split("/") if p], parse_qs(query)

    def body(self):
        return json.loads(self.rfile.read(int(self.headers.get("Content-Length") or 0)) or b"{}")

    def franchise(self):
        auth = self.headers.get("Authorization", "")
        return TOKENS.get(auth[7:]) if auth.startswith("Bearer ") else None

    def member(self, user):
        rewards = [dict(r, available=r["points"] <= user["balance"]) for r in user["franchise"]["rewards"]]
        return dict({k: v for k, v in user.items() if k != "franchise"}, available_rewards=rewards)

    def do_POST(self):
        path, _ = self.route()
        body = self.body()
        if path == ["franchises"]:
            franchise = dict(body, id=str(len(FRANCHISES) + 1), users={})
            FRANCHISES.append(franchise)
            return self.answer(201, {"id": franchise["id"]})
        if path == ["oauth", "access_token"]:
            given = (body.get("client_id"), body.get("client_secret"), body.get("username"), body.get("password"))
            for franchise in FRANCHISES:
                if body.get("grant_type") == "password" and given == (
                        franchise["client_id"], franchise["client_secret"], franchise["manager"], franchise["password"]):
                    token = secrets.token_hex(16)
                    TOKENS[token] = franchise
                    return self.answer(200, {"access_token": token, "token_type": "Bearer"})
            return self.answer(401, {"error": "invalid_client"})
        franchise = self.franchise()
        if franchise is None:
            return self.answer(401, {"error": "unauthorized"})
        if path == ["users"]:
            user_id = str(sum(len(f["users"]) for f in FRANCHISES) + 1)
            user = {"id": user_id, "email": body.get("email"), "firstname": body.get("firstname"),
                    "lastname": body.get("lastname"), "phone": body.get("phone"),
                    "optin_phone": bool(body.get("optin_mobile")), "optin_email": bool(body.get("optin_email")),
                    "registered": True, "balance": 0, "cash_back": 0, "discounts": [], "franchise": franchise,
                    "cards": [{"id": user_id, "qrcode": "QD" + secrets.token_hex(5).upper(), "type": "virtual"}]}
            franchise["users"][user_id] = user
            return self.answer(200, self.member(user))
        if path == ["checkins"]:
            user = franchise["users"].get(str(body.get("user_id")))
            devices = [d["id"] for shop in franchise["shops"] for d in shop["devices"]]
            if user is None or body.get("device_id") not in devices:
                return self.answer(422, {"error": "unknown user or device"})
            rewards = [r for r in franchise["rewards"] if r["id"] in body.get("reward_ids", [])]
            total = user["balance"] + int(body.get("amount") or 0) - sum(r["points"] for r in rewards)
            if total < 0:
                return self.answer(422, {"error": "not enough points"})
            user["balance"] = total
            user.setdefault("checkins", []).append(body)
            return self.answer(200, {"id": f"{user['id']}-{len(user['checkins'])}", "total": total,
                                     "cash_back": sum(r.get("value") or 0 for r in rewards)})
        self.answer(404, {"error": "not found"})

    def do_GET(self):
        path, query = self.route()
        franchise = self.franchise()
        if franchise is None:
            return self.answer(401, {"error": "unauthorized"})
        if path == ["users"]:
            qrcode = query.get("qrcode", [""])[0]
            return self.answer(200, {"data": [self.member(u) for u in franchise["users"].values()
                                              if any(c["qrcode"].lower() == qrcode.lower() for c in u["cards"])]})
        if len(path) == 2 and path[0] == "users" and path[1] in franchise["users"]:
            return self.answer(200, {"data": self.member(franchise["users"][path[1]])})
        if path == ["franchises"]:
            manager = query.get("manager", [""])[0]
            return self.answer(200, {"data": [{"id": f["id"], "shops": f["shops"]} for f in FRANCHISES
                                              if f["manager"] == manager]})
        self.answer(404, {"error": "not found"})

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Qoodos).serve_forever()
