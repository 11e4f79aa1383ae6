#!/usr/bin/env python3
"""Stand-in for the Enterprise WeChat (企业微信) API: the contacts API used by LorbeRia's organisation sync
(Business.EnterpriseWeChat.Organize), message/send used by the message sending (Business.EnterpriseWeChat.Message;
every message received is kept and listed by GET /received), both through the setting LorbeRia:EnterpriseWeChatApiUrl,
and its web authorisation address
(Business.EnterpriseWeChat.Login, setting LorbeRia:EnterpriseWeChatAuthorizeUrl), which sends the browser back to
redirect_uri with a code and the state.

Keeps the departments and members it receives in memory; they are read back through the same API
(department/list, user/get, user/list). Start: python3 stubs/EnterpriseWeChat/server.py [port] (default 5081).
Any corpid/corpsecret gets a token; calls with another token get errcode 42001.
"""
import json
import sys
import uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlencode, urlparse

TOKENS = set()
DEPARTMENTS = {}
USERS = {}
MESSAGES = []


def ok(**data):
    return dict(errcode=0, errmsg="ok", **data)


def error(code, msg):
    return {"errcode": code, "errmsg": msg}


def save(store, key, body, must_exist):
    if key in (None, ""):
        return error(40003, "invalid id")
    if must_exist != (key in store):
        return error(60111 if must_exist else 60102, "not found" if must_exist else "already exists")
    store[key] = {**store.get(key, {}), **body}
    return ok()


def handle(path, query, body):
    if path == "/cgi-bin/gettoken":
        token = uuid.uuid4().hex
        TOKENS.add(token)
        return ok(access_token=token, expires_in=7200)
    if query.get("access_token") not in TOKENS:
        return error(42001, "access_token expired")
    if path == "/cgi-bin/message/send":
        MESSAGES.append(body)
        return ok()
    if path == "/cgi-bin/department/list":
        return ok(department=sorted(DEPARTMENTS.values(), key=lambda d: d.get("order", 0)))
    if path in ("/cgi-bin/department/create", "/cgi-bin/department/update"):
        return save(DEPARTMENTS, body.get("id"), body, path.endswith("update"))
    if path == "/cgi-bin/user/get":
        user = USERS.get(query.get("userid"))
        return ok(**user) if user else error(60111, "userid not found")
    if path == "/cgi-bin/user/list":
        dept = int(query.get("department_id", 0))
        return ok(userlist=[u for u in USERS.values() if dept in u.get("department", [])])
    if path in ("/cgi-bin/user/create", "/cgi-bin/user/update"):
        if not body.get("mobile") and not body.get("email"):
            return error(60129, "mobile and email are both empty")
        return save(USERS, body.get("userid"), body, path.endswith("update"))
    return error(404, "unknown api " + path)


class Handler(BaseHTTPRequestHandler):
    def reply(self):
        url = urlparse(self.path)
        query = {k: v[0] for k, v in parse_qs(url.query).items()}
        if url.path == "/received":
            data = json.dumps(MESSAGES, ensure_ascii=False).encode()
            self.send_response(200)
            self.send_header("Content-Type", "application/json; charset=utf-8")
            self.send_header("Content-Length", str(len(data)))
            self.end_headers()
            self.wfile.write(data)
            return
        if url.path == "/connect/oauth2/authorize":
            back = query.get("redirect_uri", "/")
            self.send_response(302)
            self.send_header("Location", back + ("&" if "?" in back else "?") + urlencode({"code": uuid.uuid4().hex, "state": query.get("state", "")}))
            self.end_headers()
            return
        length = int(self.headers.get("Content-Length") or 0)
        body = json.loads(self.rfile.read(length) or b"{}") if length else {}
        data = json.dumps(handle(url.path, query, body), ensure_ascii=False).encode()
        self.send_response(200)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.send_header("Connection", "close")
        self.end_headers()
        self.wfile.write(data)

    do_GET = do_POST = reply


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 5081
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
