#!/usr/bin/env python3
"""Stand-in for the vendor's web services that TORBENIX calls (src/TORBENIX/Services): the support
service Support.php (SOAP action urn:SupportAction) and the media info service MediaInfo.php
(urn:MediaInfoAction), SOAP 1.1 RPC/encoded, on 127.0.0.1. Every method of a service shares one
SOAP action, so a call is dispatched on the name of its body element.

It answers from its own small store: data/ beside this file (device list, update info, support
videos, OEMs, parameters, update downloads under data/updates/) and the --store folder, where what clients send (reports, devices, ...)
is kept as one JSON file each. Licence calls always refuse: this stand-in makes no key.

Start:  python3 stubs/WebServices/server.py [--port 8731] [--store DIR]
        --port 0 picks a free port; the first line printed is "listening on http://127.0.0.1:PORT/".
Extend: ROUTES maps a URL path to handler(request) -> (status, content type, body bytes[, headers]);
        soap(namespace, methods) makes the handler of a SOAP service from {name: function(args, request)}.
"""
import argparse, email.utils, html, itertools, json, os, re, tempfile, threading
import xml.etree.ElementTree as ET
from datetime import datetime, timezone
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

ENV = "http://schemas.xmlsoap.org/soap/envelope/"
ENC = "http://schemas.xmlsoap.org/soap/encoding/"
XSI = "http://www.w3.org/2001/XMLSchema-instance"
DATA = os.path.join(os.path.dirname(os.path.abspath(__file__)), "data")
STORE = json.load(open(os.path.join(DATA, "Store.json"), encoding="utf-8"))
ET.register_namespace("xs", "http://www.w3.org/2001/XMLSchema")
ET.register_namespace("msdata", "urn:schemas-microsoft-com:xml-msdata")


# ---- SOAP 1.1 RPC/encoded ----

def local(tag):
    return tag.rsplit("}", 1)[-1]


def decode(el, ids):
    """A request value: text, a list (SOAP array) or a dict (struct); href="#id" is followed."""
    if el.get("href"):
        el = ids[el.get("href")[1:]]
    if el.get("{%s}nil" % XSI) == "true":
        return None
    if el.get("{%s}arrayType" % ENC) is not None:
        return [decode(k, ids) for k in el]
    if len(el):
        return {local(k.tag): decode(k, ids) for k in el}
    return el.text or ""


def encode(name, v):
    """A response value: None, bool, int, str, (type, dict) for a struct, (type, list) for an array."""
    if v is None:
        return '<%s xsi:nil="true"/>' % name
    if isinstance(v, bool):
        return '<%s xsi:type="xsd:boolean">%s</%s>' % (name, str(v).lower(), name)
    if isinstance(v, int):
        return '<%s xsi:type="xsd:int">%d</%s>' % (name, v, name)
    if isinstance(v, str):
        return '<%s xsi:type="xsd:string">%s</%s>' % (name, escape(v), name)
    typ, val = v
    if isinstance(val, list):
        return ('<%s xsi:type="soapenc:Array" soapenc:arrayType="tns:%s[%d]">%s</%s>'
                % (name, typ, len(val), "".join(encode("Item", (typ, x)) for x in val), name))
    return '<%s xsi:type="tns:%s">%s</%s>' % (name, typ, "".join(encode(k, x) for k, x in val.items()), name)


def envelope(ns, body):
    return ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="%s" xmlns:soapenc="%s" '
            'xmlns:xsi="%s" xmlns:xsd="http://www.w3.org/2001/XMLSchema" xmlns:tns="%s"><soap:Body '
            'soap:encodingStyle="%s">%s</soap:Body></soap:Envelope>' % (ENV, ENC, XSI, ns, ENC, body)).encode()


def fault(ns, code, text):
    return 500, "text/xml; charset=utf-8", envelope(ns, "<soap:Fault><faultcode>soap:%s</faultcode><faultstring>%s"
                                                    "</faultstring></soap:Fault>" % (code, escape(text)))


def soap(ns, methods):
    def handle(req):
        body = ET.fromstring(req.body).find("{%s}Body" % ENV)
        ids = {el.get("id"): el for el in body.iter() if el.get("id")}
        call = body[0]
        name = local(call.tag)
        if name not in methods:
            return fault(ns, "Client", "unknown method " + name)
        try:
            result = methods[name]({local(k.tag): decode(k, ids) for k in call}, req)
        except Exception as e:
            return fault(ns, "Server", "%s: %s" % (type(e).__name__, e))
        return 200, "text/xml; charset=utf-8", envelope(ns, "<tns:%sResponse>%s</tns:%sResponse>"
                                                        % (name, encode("Response", result), name))
    return handle


# ---- the store ----

_lock = threading.Lock()
_numbers = itertools.count(1)


def keep(kind, fields):
    """Keeps what a client sent as <store>/<kind>-<n>.json; returns its id <kind>-<n>."""
    with _lock:
        rid = "%s-%d" % (kind, next(_numbers))
        with open(os.path.join(ARGS.store, rid + ".json"), "w", encoding="utf-8") as f:
            json.dump(fields, f, indent=1)
    return rid


def data_xml(name, req):
    with open(os.path.join(DATA, name), encoding="utf-8") as f:
        return ET.fromstring(f.read().replace("{base}", req.base))


def version(devices):
    return int(devices.get("Version", "0"))


# ---- support service (urn:Support) ----

def info(code=0, text="OK"):
    return ("ResponseInfo", {"Code": code, "Text": text, "Lang": "eng"})


REFUSED = 403, "not licensed"


def string_response(value, code=0, text="OK"):
    return ("StringResponse", {"Response": info(code, text), "Value": value})


def query(xml, code=0, text="OK"):
    return ("QueryResponse", {"Response": info(code, text), "Xml": xml})


def get_device_list(a, req):
    devices = data_xml("DeviceList.xml", req)
    if int(a["knownVersion"]) == version(devices):
        return query(None, 304, "up to date")
    if a["type"] != "any":
        for row in devices.findall("Devices"):
            if row.findtext("OrderBy") != a["type"]:
                devices.remove(row)
    return query(ET.tostring(devices, encoding="unicode"))


def get_parameters(a, req):
    params = dict(STORE["parameters"], DeviceListVersion=str(version(data_xml("DeviceList.xml", req))))
    return string_response(";".join("%s=%s" % kv for kv in sorted(params.items())))


def get_oem_info(a, req):
    oem = STORE["oems"].get(a["oem_ID"])
    if oem is None:
        return query(None, 404, "unknown OEM")
    el = ET.Element("OemInfo", Id=a["oem_ID"], Name=oem["Name"], Link=oem["Link"], Function=a["function"],
                    Handling_ID=a["handling_ID"], Receiver_ID=a["receiver_ID"])
    return query(ET.tostring(el, encoding="unicode"))


def get_support_video(a, req):
    words = a["searchString"].lower().split()
    test = all if a["searchOperator"] == "AND" else any
    hits = [v for v in STORE["videos"] if v["Language"] == a["language"] and words
            and test(w in (v["Title"] + " " + v["Keywords"]).lower() for w in words)]
    items = "".join('<li><a href="%s">%s</a></li>' % (html.escape(v["Url"]), html.escape(v["Title"])) for v in hits)
    return string_response("<html><body><ul>%s</ul></body></html>" % items, 0, "%d found" % len(hits))


def get_update_info(a, req):
    updates = data_xml("UpdateInfo.xml", req)
    for row in list(updates):
        if row.findtext("Language") != a["language"]:
            updates.remove(row)
    return query(ET.tostring(updates, encoding="unicode"))


def send_user_devices(a, req):
    ids = (a["deviceIdArr"] or {}).get("deviceIdArr") or []
    return string_response(keep("devices", a), 0, "%d devices stored" % len(ids))


def get_server_datetime(a, req):
    now = datetime.now(timezone.utc).replace(microsecond=0)
    return string_response({"ATOM": now.isoformat(), "RFC2822": email.utils.format_datetime(now),
                            "Timestamp": str(int(now.timestamp()))}[a["formatConst"]])


SUPPORT = {
    "GetLicence": lambda a, r: ("LicenceResponse", [{"Response": info(*REFUSED), "LicenceKey": None,
                                                     "LicenceName": None, "InvoicePosition_ID": 0}]),
    "GetOfflineLicenceKey": lambda a, r: string_response(None, *REFUSED),
    "SelectLicence": lambda a, r: info(*REFUSED),
    "SelectReceiver": lambda a, r: info(0, keep("receiver", a)),
    "RequestCustomerPassword": lambda a, r: info(0, "password sent to " + a["email"]) if "@" in a["email"]
    else info(400, "invalid e-mail address"),
    "GetDeviceList": get_device_list,
    "GetParameters": get_parameters,
    "GetOemInfo": get_oem_info,
    "GetSupportVideo": get_support_video,
    "GetUpdateInfo": get_update_info,
    "SendReport": lambda a, r: string_response(keep("report", a), 0, "report stored"),
    "SendUserDevices": send_user_devices,
    "SendUserSetUp": lambda a, r: string_response(keep("setup", a), 0, "setup stored"),
    "GetServerDatetime": get_server_datetime,
}


# ---- media info service (urn:MediaInfo) ----

_users = {}


def user(a, code, text, user_id=None, customer_id=0):
    uid = int(a.get("user_ID", 0)) if user_id is None else user_id
    return ("UserResponse", {"Code": code, "Text": text, "User_ID": uid, "Customer_ID": customer_id,
                             "Pc_ID": a["pc_ID"]})


def get_user_response(a, req):
    """A PC without a user number gets one; the same PC gets the same number again."""
    if int(a["user_ID"]):
        return user(a, 0, "OK")
    with _lock:
        return user(a, 0, "user registered", _users.setdefault(a["pc_ID"], len(_users) + 1))


def request_customer(a, req):
    rid = keep("customer", {k: v for k, v in a.items() if k != "password"})
    return user(a, 0, rid, customer_id=int(a["customer_ID"]))


def media_response(a, req):
    try:
        media = ET.fromstring(a["xml"])
    except ET.ParseError as e:
        return ("MediaResponse", {"Code": 400, "Text": "invalid XML: %s" % e, "Xml": None})
    answer = ET.Element("Response", Checksum=a["checksum"], **({"Target": a["target"]} if "target" in a else {}))
    answer.append(media)
    return ("MediaResponse", {"Code": 0, "Text": "OK", "Xml": ET.tostring(answer, encoding="unicode")})


MEDIA_INFO = {
    "RequestDemo": lambda a, r: user(a, *REFUSED),
    "GetUserResponse": get_user_response,
    "CheckCustomerLogon": lambda a, r: user(a, *REFUSED),
    "RequestCustomer": request_customer,
    "GetMediaResponse": media_response,
    "GetAuthoringResponse": media_response,
}

ROUTES = {
    "/prog/support/v05/Support.php": soap("urn:Support", SUPPORT),
    "/prog/mediaInfo/v05/MediaInfo.php": soap("urn:MediaInfo", MEDIA_INFO),
}


# ---- update downloads: each file under data/updates/ at /updates/..., resumable (Range: bytes=N-) ----

def download(path):
    def handle(req):
        with open(path, "rb") as f:
            data = f.read()
        ranged = re.match(r"bytes=(\d+)-$", req.headers.get("Range", ""))
        if not ranged:
            return 200, "application/octet-stream", data, {"Accept-Ranges": "bytes"}
        start = int(ranged.group(1))
        if start >= len(data):
            return 416, "text/plain", b"range not satisfiable", {"Content-Range": "bytes */%d" % len(data)}
        return 206, "application/octet-stream", data[start:], {"Content-Range": "bytes %d-%d/%d" % (start, len(data) - 1, len(data))}
    return handle


for folder, _, names in os.walk(os.path.join(DATA, "updates")):
    for name in names:
        ROUTES["/" + os.path.relpath(os.path.join(folder, name), DATA).replace(os.sep, "/")] = download(os.path.join(folder, name))


# ---- HTTP ----

class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def dispatch(self):
        self.base = "http://%s" % self.headers.get("Host", "127.0.0.1:%d" % self.server.server_port)
        self.body = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        route = ROUTES.get(self.path.split("?", 1)[0])
        status, ctype, out, *headers = route(self) if route else (404, "text/plain", b"not found")
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        for name, value in dict(*headers).items():
            self.send_header(name, value)
        self.send_header("Content-Length", str(len(out)))
        self.end_headers()
        self.wfile.write(out)

    do_GET = do_POST = dispatch

    def log_message(self, fmt, *args):
        if ARGS.verbose:
            super().log_message(fmt, *args)


if __name__ == "__main__":
    p = argparse.ArgumentParser(description="Stand-in for TORBENIX's web services")
    p.add_argument("--port", type=int, default=8731)
    p.add_argument("--store", default=os.path.join(tempfile.gettempdir(), "torbenix-webservices"))
    p.add_argument("--verbose", action="store_true")
    ARGS = p.parse_args()
    os.makedirs(ARGS.store, exist_ok=True)
    server = ThreadingHTTPServer(("127.0.0.1", ARGS.port), Handler)
    print("listening on http://127.0.0.1:%d/" % server.server_port, flush=True)
    server.serve_forever()
