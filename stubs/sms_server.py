#!/usr/bin/env python3
"""Stand-in for the SMS gateway (not the real service). Serves POST /sms/send (form: mobile, content), keeps every
message it receives and answers {"code":0,"msg":"ok"}; GET /received lists what it kept. An empty mobile or content
is refused with code 1. Usage: python3 stubs/sms_server.py [port] (default 5186, the port appsettings.json names)."""
import json
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs

received = []


class Handler(BaseHTTPRequestHandler):
    def reply(self, data):
        body = json.dumps(data, ensure_ascii=False).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.send_header("Connection", "close")
        self.end_headers()
        self.wfile.write(body)

    def do_POST(self):
        form = parse_qs(self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8"))
        mobile, content = form.get("mobile", [""])[0], form.get("content", [""])[0]
        if self.path != "/sms/send" or not mobile or not content:
            return self.reply({"code": 1, "msg": "mobile and content required"})
        received.append({"mobile": mobile, "content": content})
        self.reply({"code": 0, "msg": "ok"})

    def do_GET(self):
        self.reply(received)

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 5186), Handler).serve_forever()
