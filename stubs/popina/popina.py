#!/usr/bin/env python3
"""Stand-in for the Popina till's ordering API that the Popina cash register class calls.

Usage: python3 popina.py <port>   (listens on 127.0.0.1 with TLS; the class calls
https://{CS_API_URL}:9301/, so set the Params row CS_API_URL to 127.0.0.1 and start it on 9301).
It makes its own certificate at start with the openssl command; the class accepts any.

Every call is a POST of JSON. ordering_display_authenticate hands a token to a till
(tillClientID) that gives a login and a password; the other calls need that till, login and
token. ordering_display_get_catalog serves the till's small catalogue below (macro categories,
item categories, shared option categories, items, a menu, a printer and a selection; amounts in
cents); ordering_display_new_order takes an order and keeps it (without the token), and a GET on
/orders lists the orders kept; ordering_display_get_till_status answers the till's status.
"""
import json
import secrets
import shutil
import ssl
import subprocess
import sys
import tempfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

CATALOGUE_DATE = "2024-03-01T09:00:00.000Z"


def item(reference, name, amount, tax, macro, index, options=()):
    return {"clientID": reference, "name": name, "stepIndex": index, "macroCategoryClientID": macro,
            "normalUnitPrice": {"amount": amount, "clientID": reference + "-N", "taxPercentage": tax},
            "takeOutUnitPrice": {"amount": amount, "clientID": reference + "-T", "taxPercentage": 5.5},
            "sharedOptionCategoriesClientID": list(options), "creationDate": CATALOGUE_DATE}


CATALOGUE = {
    "currencyLocale": "fr_FR",
    "macroCategories": [{"clientID": "M1", "name": "Plats", "index": 1},
                        {"clientID": "M2", "name": "Boissons", "index": 2}],
    "itemCategories": [
        {"clientID": "C1", "name": "Burgers", "index": 1, "macroCategoryClientID": "M1",
         "positionsItemsCategory": [{"clientID": "P1", "itemClientID": "I1", "index": 1},
                                    {"clientID": "P2", "itemClientID": "I2", "index": 2}]},
        {"clientID": "C2", "name": "Sodas", "index": 1, "macroCategoryClientID": "M2",
         "positionsItemsCategory": [{"clientID": "P3", "itemClientID": "I3", "index": 1}]}],
    "sharedOptionCategories": [{"clientID": "O1", "name": "Cuisson", "index": 1, "isMultiple": False,
                                "isMandatory": True,
                                "options": [{"name": "Saignant", "price": 0}, {"name": "Bien cuit", "price": 50}]}],
    "items": [item("I1", "Burger", 950, 10, "M1", 1, ["O1"]), item("I2", "Frites", 350, 10, "M1", 2),
              item("I3", "Cola", 300, 5.5, "M2", 1)],
    "menus": [{"clientID": "MN1", "name": "Menu Burger", "index": 1,
               "normalMenuPrice": {"amount": 1290, "clientID": "MN1-N"},
               "takeOutMenuPrice": {"amount": 1290, "clientID": "MN1-T"},
               "menuSteps": [{"clientID": "S1", "name": "Plat", "index": 1, "amountToAddWhenPicked": 0,
                              "positionItems": [{"clientID": "X1", "ItemClientID": "I1", "index": 1}]},
                             {"clientID": "S2", "name": "Boisson", "index": 2, "amountToAddWhenPicked": 0,
                              "positionItems": [{"clientID": "X2", "ItemClientID": "I3", "index": 1}]}]}],
    "printers": [{"clientID": "PR1", "name": "Cuisine", "ipAddress": "127.0.0.1", "port": 9100,
                  "modelName": "TM-m30", "creationDate": CATALOGUE_DATE}],
    "selections": [{"clientID": "SEL1", "name": "Nos favoris", "index": 1,
                    "selectionItems": [{"clientID": "SI1", "itemClientID": "I1", "index": 1}]}],
}

TOKENS = {}
ORDERS = []


class Popina(BaseHTTPRequestHandler):
    def answer(self, status, body):
        data = json.dumps(body).encode()
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        try:
            body = json.loads(self.rfile.read(int(self.headers.get("Content-Length") or 0)))
        except ValueError:
            return self.answer(400, {"error": "NOT_JSON"})
        call = self.path.strip("/")
        till, login = body.get("tillClientID"), body.get("login")
        if call == "ordering_display_authenticate":
            if not till or not login or not body.get("password"):
                return self.answer(401, {"error": "BAD_CREDENTIALS"})
            token = secrets.token_hex(16)
            TOKENS[token] = (till, login)
            return self.answer(200, {"token": token})
        if TOKENS.get(body.get("token")) != (till, login) or not till:
            return self.answer(401, {"error": "BAD_TOKEN"})
        if call == "ordering_display_get_catalog":
            return self.answer(200, {"lastCatalogUpdateDate": CATALOGUE_DATE, "restaurantDTO": CATALOGUE})
        if call == "ordering_display_get_till_status":
            return self.answer(200, {"itemStockStatus": [], "lastCatalogUpdateDate": CATALOGUE_DATE,
                                     "tillClientID": till})
        if call == "ordering_display_new_order":
            if not isinstance(body.get("order"), dict):
                return self.answer(400, {"error": "NO_ORDER"})
            del body["token"]
            ORDERS.append(body)
            return self.answer(200, {"number": len(ORDERS)})
        self.answer(404, {"error": "NOT_FOUND"})

    def do_GET(self):
        if self.path.strip("/") == "orders":
            return self.answer(200, ORDERS)
        self.answer(404, {"error": "NOT_FOUND"})

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    folder = tempfile.mkdtemp()
    try:
        cert, key = folder + "/cert.pem", folder + "/key.pem"
        subprocess.run(["openssl", "req", "-x509", "-newkey", "ec", "-pkeyopt", "ec_paramgen_curve:prime256v1",
                        "-nodes", "-keyout", key, "-out", cert, "-days", "2", "-subj", "/CN=127.0.0.1"],
                       check=True, capture_output=True)
        context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
        context.load_cert_chain(cert, key)
    finally:
        shutil.rmtree(folder)
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Popina)
    server.socket = context.wrap_socket(server.socket, server_side=True)
    server.serve_forever()
