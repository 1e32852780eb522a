#!/usr/bin/env python3
"""Stand-in for the update server of the external libraries (extlib) that LoaderGALVONEX
downloads.

Usage: python3 extlib.py <port>   (listens on 127.0.0.1; set the config.ini key
[general] extlibUrl to http://127.0.0.1:<port>/KEZIABORNE/).

At start it builds one release, numbered 1.0.0.0: an archive
extlib.zip holding the folder VelmetiaII/ and a file VelmetiaII/KII_bib_Borne_QuickOPen.dll that
names the release (a stand-in file, not a .NET assembly), and a version file VersionKIIBorne.xml
whose <version> is the release's number. It serves both under any folder (the program asks
/KEZIABORNE/ and, in beta mode, /KEZIABORNE/beta/), the query string aside; anything else is 404.
GET /requests lists, in order, the paths it was asked for.
"""
import io
import json
import sys
import zipfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit

LIBRARY = "VelmetiaII/KII_bib_Borne_QuickOPen.dll"
REQUESTS = []


def release(version):
    archive = io.BytesIO()
    with zipfile.ZipFile(archive, "w", zipfile.ZIP_DEFLATED) as zip_file:
        zip_file.writestr("VelmetiaII/", b"")
        zip_file.writestr(LIBRARY, f"stand-in for {LIBRARY}, release {version}\n".encode())
    version_file = f'<?xml version="1.0" encoding="utf-8"?>\n<KIIBorne><version>{version}</version></KIIBorne>\n'
    return {
        "VersionKIIBorne.xml": ("text/xml", version_file.encode()),
        "extlib.zip": ("application/zip", archive.getvalue()),
    }


class Updates(BaseHTTPRequestHandler):
    files = {}

    def answer(self, status, content_type, data):
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        path = urlsplit(self.path).path
        if path == "/requests":
            return self.answer(200, "application/json", json.dumps(REQUESTS).encode())
        REQUESTS.append(path)
        name = path.rsplit("/", 1)[-1]
        if name not in self.files:
            return self.answer(404, "text/plain", b"not found")
        self.answer(200, *self.files[name])

    def log_message(self, format, *args):
        pass


if __name__ == "__main__":
    Updates.files = release("1.0.0.0")
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Updates).serve_forever()
