"""Stand-in for the shopping sites that the crawl reaches (the catalog API and share pages, the
s.click jump and click pages, the stores' item pages), served as an HTTP proxy on 127.0.0.1.
Every reply is computed from goods.tsv beside this file; anything it doesn't name is a 404.
Usage: python3 server.py [PORT]   (0 picks a free port; the port is printed on the first line)"""
import gzip, json, os, sys, zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

SLICE = 3  # goods in one frame of the catalog
with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "goods.tsv"), encoding="utf-8") as f:
    GOODS = [dict(zip(("cata_id", "word", "id", "title", "price", "link"), l.rstrip("\n").split("\t"))) for l in f][1:]
BY_ID = {g["id"]: g for g in GOODS}
ITEMS = {g["link"].replace("click:", "") for g in GOODS}


def js_escape(s):  # JavaScript's escape()
    return "".join(c if c.isascii() and (c.isalnum() or c in "@*_+-./") else "%%%02X" % ord(c) for c in s)


class Handler(BaseHTTPRequestHandler):
    def reply(self, code, body, charset="utf-8", packed=None, location=None):  # packed: gzip or (raw) deflate
        data = body.encode(charset)
        self.send_response(code)
        self.send_header("Content-Type", "text/html; charset=" + charset)
        if location:
            self.send_header("Location", location)
        if packed and packed in self.headers.get("Accept-Encoding", ""):
            data = gzip.compress(data) if packed == "gzip" else zlib.compress(data, wbits=-15)
            self.send_header("Content-Encoding", packed)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        url = urlsplit(self.path)
        q = {k: v[0] for k, v in parse_qs(url.query).items()}
        host, path = url.hostname, url.path
        g = BY_ID.get(path.rsplit("/", 1)[-1])
        if host == "www.meilishuo.com" and path == "/aj/getGoods/catalog":
            found = [g for g in GOODS if g["cata_id"] == q.get("cata_id") and g["word"] == q.get("word")]
            start = (int(q.get("page", 0)) * 6 + int(q.get("frame", 0))) * SLICE
            info = [{"url": "/share/" + g["id"], "twitter_id": "9" + g["id"], "ginfo": {"goods_id": g["id"],
                     "goods_title": g["title"], "goods_url": g["link"].replace("click:", "").strip("-"), "goods_price": g["price"]}} for g in [g for g in found if g["link"] != "x"][start:start + SLICE]]
            self.reply(200, json.dumps({"catalog": {"totalNum": len(found), "tInfo": info}}), packed="gzip")
        elif host == "www.meilishuo.com" and path.startswith("/share/") and g:
            buy = "" if g["link"] == "-" else '<a href="http://s.click.taobao.com/jump/%s"><span>%s</span><span>去购买</span></a>' % (g["id"], g["price"])
            self.reply(200, "<html><body><h1>%s</h1>\n%s</body></html>" % (g["title"], buy), packed="deflate")
        elif host == "s.click.taobao.com" and path.startswith("/jump/") and g and g["link"] != "-":
            link = g["link"]
            if link.startswith("click:"):
                link = "http://s.click.taobao.com/t_js?tu=" + js_escape("http://s.click.taobao.com/click/" + g["id"])
            self.reply(200, "<script>goURL('%s');</script>" % link)
        elif host == "s.click.taobao.com" and path == "/t_js" and q.get("tu", "").rsplit("/", 1)[-1] in BY_ID:
            self.reply(200, "<html><body>click</body></html>")
        elif host == "s.click.taobao.com" and path.startswith("/click/") and g and g["link"].startswith("click:"):
            self.reply(302, "", location=g["link"][6:])
        elif self.path in ITEMS:
            self.reply(200, "<html><head><title>商品 %s</title></head></html>" % self.path, "gbk")
        else:
            self.reply(404, "not found")

    def log_message(self, *args):
        pass


server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8888), Handler)
print(server.server_address[1], flush=True)
server.serve_forever()
