#!/usr/bin/env python3
"""Stand-in for the outside servers the two programs call, on 127.0.0.1.

- update server:  /jxcwgl/index.php/Home/Client/Ver answers the {name, ver} list in versions.json
- licence server: /jxcwgl/index.php/Home/Client/LoginCode always refuses (HTTP 403), no code given
- speech service: /text2audio?...&per=N&tex=TEXT speaks TEXT with espeak-ng in a Mandarin voice,
  encoded to MP3 by lame (audio/mp3); an empty text gets a JSON error, as the service answers
- gift images:    https://127.0.0.1:<tls port>/<any>.png answers a small PNG whose colour comes
  from the path, standing for the live room's image host (self-signed certificate)

Usage: server.py [http port] [tls port]   (defaults 18080 and 18443)
       server.py --cert                   (makes the certificate if needed and prints its path)
"""
import hashlib
import http.server
import json
import os
import ssl
import struct
import subprocess
import sys
import tempfile
import threading
import urllib.parse
import zlib

HERE = os.path.dirname(os.path.abspath(__file__))


def png(path):
    """A 16x16 PNG of one colour taken from the path."""
    r, g, b = hashlib.md5(path.encode()).digest()[:3]
    rows = b"".join(b"\0" + bytes([r, g, b]) * 16 for _ in range(16))

    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data))

    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", 16, 16, 8, 2, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(rows)) + chunk(b"IEND", b""))


def speech(text):
    with tempfile.TemporaryDirectory() as tmp:
        wav, mp3 = os.path.join(tmp, "t.wav"), os.path.join(tmp, "t.mp3")
        subprocess.run(["espeak-ng", "-v", "cmn", "-w", wav, text], check=True)
        subprocess.run(["lame", "--quiet", wav, mp3], check=True)
        with open(mp3, "rb") as f:
            return f.read()


class Handler(http.server.BaseHTTPRequestHandler):
    def answer(self, status, kind, body):
        self.send_response(status)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        if url.path.endswith("/Client/Ver"):
            with open(os.path.join(HERE, "versions.json"), "rb") as f:
                self.answer(200, "application/json", f.read())
        elif url.path.endswith("/Client/LoginCode"):
            self.answer(403, "text/plain", b"refused")
        elif url.path == "/text2audio":
            text = urllib.parse.parse_qs(url.query).get("tex", [""])[0]
            if text.strip():
                self.answer(200, "audio/mp3", speech(text))
            else:
                self.answer(200, "application/json", json.dumps({"err_no": 500, "err_msg": "notsupport."}).encode())
        elif url.path.endswith(".png"):
            self.answer(200, "image/png", png(urllib.parse.unquote(url.path)))
        else:
            self.answer(404, "text/plain", b"not found")


def certificate():
    """The image host's certificate (key beside it), made once; the scripts have Mono trust it."""
    cert = os.path.join(tempfile.gettempdir(), "standin-server-cert.pem")
    if not os.path.exists(cert):
        subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "3650",
                        "-subj", "/CN=127.0.0.1", "-addext", "subjectAltName=IP:127.0.0.1",
                        "-keyout", cert, "-out", cert], check=True, capture_output=True)
    return cert


def serve_tls(port):
    cert = certificate()
    server = http.server.ThreadingHTTPServer(("127.0.0.1", port), Handler)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(cert)
    server.socket = context.wrap_socket(server.socket, server_side=True)
    server.serve_forever()


if __name__ == "__main__":
    if sys.argv[1:] == ["--cert"]:
        print(certificate())
        sys.exit()
    http_port = int(sys.argv[1]) if len(sys.argv) > 1 else 18080
    tls_port = int(sys.argv[2]) if len(sys.argv) > 2 else 18443
    threading.Thread(target=serve_tls, args=(tls_port,), daemon=True).start()
    print("stand-in server on 127.0.0.1:%d (https %d)" % (http_port, tls_port), flush=True)
    http.server.ThreadingHTTPServer(("127.0.0.1", http_port), Handler).serve_forever()
