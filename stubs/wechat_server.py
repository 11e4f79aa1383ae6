#!/usr/bin/env python3
"""Stand-in for the enterprise WeChat API (not the real service). Serves GET /cgi-bin/gettoken?corpid=&corpsecret=
(issues a token for any non-empty secret) and POST /cgi-bin/message/send?access_token= (JSON text message), keeps
every message it receives and answers {"errcode":0,"errmsg":"ok"}; GET /received lists what it kept. A wrong token is
refused with errcode 40014. Usage: python3 stubs/wechat_server.py [port] (default 5187, the port appsettings.json names)."""
import json
import sys
import uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

received = []
tokens = set()


class Handler(BaseHTTPRequestHandler):
    def reply(self, data):
        body = json.dumps(data, ensure_ascii=False).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        url = urlparse(self.path)
        if url.path == "/received":
            return self.reply(received)
        query = parse_qs(url.query)
        if url.path != "/cgi-bin/gettoken" or not query.get("corpsecret"):
            return self.reply({"errcode": 40001, "errmsg": "invalid credential"})
        token = uuid.uuid4().hex
        tokens.add(token)
        self.reply({"errcode": 0, "errmsg": "ok", "access_token": token, "expires_in": 7200})

    def do_POST(self):
        url = urlparse(self.path)
        message = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8") or "{}")
        if url.path != "/cgi-bin/message/send" or parse_qs(url.query).get("access_token", [""])[0] not in tokens:
            return self.reply({"errcode": 40014, "errmsg": "invalid access_token"})
        received.append(message)
        self.reply({"errcode": 0, "errmsg": "ok"})

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 5187), Handler).serve_forever()
