#!/usr/bin/env python3
"""Stand-in for Microsoft SQL Server, which can't be had here.

A small server for the TDS protocol (MS-TDS) that hands each statement on to SQLite. It answers
what the print server's SqlClient sends: PRELOGIN (encryption not supported), LOGIN7, SQL batches,
and RPC calls of sp_executesql, whose @name parameters it binds. Results go back as NVARCHAR(max)
columns; an SQLite error goes back as an ERROR token, which SqlClient raises as SqlException.
Where the database has no tables, it creates them from 002_ps/sql/schema.sql.

    python3 tds_server.py DATABASE_FILE [PORT]      (PORT 1433 by default; it listens on 127.0.0.1)
"""
import os
import socketserver
import sqlite3
import struct
import sys

SCHEMA = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "..", "002_ps", "sql", "schema.sql")
PACKET_SIZE = 4096
TDS_VERSION = b"\x74\x00\x00\x04"  # 7.4
COLLATION = b"\x09\x04\xd0\x00\x34"  # Latin1_General_CI_AS
SP_EXECUTESQL = 10

PRELOGIN, LOGIN7, SQL_BATCH, RPC, ATTENTION, REPLY = 0x12, 0x10, 0x01, 0x03, 0x06, 0x04
DONE_FINAL, DONE_ERROR, DONE_COUNT, DONE_ATTN = 0x00, 0x02, 0x10, 0x20


def ucs2(text):
    return text.encode("utf-16-le")


def b_varchar(text):
    return bytes([len(text)]) + ucs2(text)


def us_varchar(text):
    return struct.pack("<H", len(text)) + ucs2(text)


def token(kind, payload):
    return bytes([kind]) + struct.pack("<H", len(payload)) + payload


def done(status, count=0, kind=0xFD, command=0xC1):
    return bytes([kind]) + struct.pack("<HHQ", status, command, count)


def env_change(kind, new, old=""):
    return token(0xE3, bytes([kind]) + b_varchar(new) + b_varchar(old))


def error(message, number=50000):
    return token(0xAA, struct.pack("<iBB", number, 1, 16) + us_varchar(message)
                 + b_varchar("sqlserver-stand-in") + b_varchar("") + struct.pack("<i", 1))


def plp(value):
    """A PLP (nvarchar(max)) value: its length, one chunk, and the terminator."""
    if value is None:
        return b"\xff" * 8
    data = ucs2(value.decode("utf-8") if isinstance(value, bytes) else str(value))
    return struct.pack("<Q", len(data)) + (struct.pack("<I", len(data)) + data if data else b"") + b"\0\0\0\0"


def result_set(cursor):
    columns = [column[0] for column in cursor.description]
    out = bytearray(b"\x81" + struct.pack("<H", len(columns)))
    for name in columns:
        out += struct.pack("<IH", 0, 0x0001) + b"\xe7\xff\xff" + COLLATION + b_varchar(name)
    count = 0
    for row in cursor:
        out += b"\xd1" + b"".join(plp(value) for value in row)
        count += 1
    return bytes(out), count


class Reader:
    def __init__(self, data, at=0):
        self.data, self.at = data, at

    def take(self, size):
        chunk = self.data[self.at:self.at + size]
        self.at += size
        return chunk

    def unpack(self, form):
        return struct.unpack(form, self.take(struct.calcsize(form)))[0]

    def skip_all_headers(self):
        self.take(self.unpack("<I") - 4)

    def plp(self):
        total = self.unpack("<Q")
        if total == 0xFFFFFFFFFFFFFFFF:
            return None
        data = bytearray()
        while True:
            size = self.unpack("<I")
            if size == 0:
                return bytes(data)
            data += self.take(size)

    def parameter(self):
        """One RPC parameter: its name without the @, and its value."""
        name = self.take(self.unpack("<B") * 2).decode("utf-16-le").lstrip("@")
        self.take(1)  # status flags
        kind = self.unpack("<B")
        if kind in (0xE7, 0xEF, 0xA7, 0xAF):  # nvarchar, nchar, varchar, char
            size = self.unpack("<H")
            self.take(5)
            raw = self.plp() if size == 0xFFFF else self.take_short()
            text = None if raw is None else raw.decode("utf-16-le" if kind in (0xE7, 0xEF) else "latin-1")
            return name, text
        if kind == 0x26:  # intn
            self.take(1)
            size = self.unpack("<B")
            return name, (int.from_bytes(self.take(size), "little", signed=True) if size else None)
        raise ValueError("parameter type 0x%02x is not handled" % kind)

    def take_short(self):
        size = self.unpack("<H")
        return None if size == 0xFFFF else self.take(size)


class Session(socketserver.BaseRequestHandler):
    def read_message(self):
        kind, payload = None, bytearray()
        while True:
            header = self.read_exactly(8)
            if header is None:
                return None, None
            kind, status, length = header[0], header[1], struct.unpack(">H", header[2:4])[0]
            payload += self.read_exactly(length - 8) or b""
            if status & 0x01:
                return kind, bytes(payload)

    def read_exactly(self, size):
        data = bytearray()
        while len(data) < size:
            chunk = self.request.recv(size - len(data))
            if not chunk:
                return None
            data += chunk
        return bytes(data)

    def send(self, payload):
        room = PACKET_SIZE - 8
        chunks = [payload[i:i + room] for i in range(0, len(payload), room)] or [b""]
        for number, chunk in enumerate(chunks):
            last = number == len(chunks) - 1
            self.request.sendall(struct.pack(">BBHHBB", REPLY, 1 if last else 0, len(chunk) + 8, 0, (number + 1) % 256, 0) + chunk)

    def handle(self):
        self.database = sqlite3.connect(self.server.database_file, isolation_level=None)
        try:
            while True:
                kind, payload = self.read_message()
                if kind is None:
                    return
                if kind == PRELOGIN:
                    self.send(self.prelogin())
                elif kind == LOGIN7:
                    self.send(self.login(payload))
                elif kind == SQL_BATCH:
                    reader = Reader(payload)
                    reader.skip_all_headers()
                    self.send(self.run(reader.take(len(payload)).decode("utf-16-le"), {}))
                elif kind == RPC:
                    self.send(self.rpc(payload))
                elif kind == ATTENTION:
                    self.send(done(DONE_ATTN))
        finally:
            self.database.close()

    def prelogin(self):
        options = [(0x00, b"\x0f\x00\x07\xd0\x00\x00"), (0x01, b"\x02"), (0x02, b"\x00"), (0x03, b"\0\0\0\0"), (0x04, b"\x00")]
        offset = len(options) * 5 + 1
        head, body = bytearray(), bytearray()
        for option, value in options:
            head += struct.pack(">BHH", option, offset + len(body), len(value))
            body += value
        return bytes(head) + b"\xff" + bytes(body)

    def login(self, payload):
        at, size = struct.unpack("<HH", payload[68:72])
        database = payload[at:at + size * 2].decode("utf-16-le") or "master"
        ack = b"\x01" + TDS_VERSION + b_varchar("Microsoft SQL Server") + b"\x0f\x00\x07\xd0"
        return (env_change(1, database, "master") + token(0xE3, b"\x07\x05" + COLLATION + b"\x00")
                + env_change(4, str(PACKET_SIZE), str(PACKET_SIZE)) + token(0xAD, ack) + done(DONE_FINAL, command=0))

    def rpc(self, payload):
        reader = Reader(payload)
        reader.skip_all_headers()
        name_length = reader.unpack("<H")
        procedure = reader.unpack("<H") if name_length == 0xFFFF else reader.take(name_length * 2).decode("utf-16-le")
        if procedure not in (SP_EXECUTESQL, "sp_executesql"):
            return error("only sp_executesql is handled") + done(DONE_ERROR, kind=0xFE)
        reader.take(2)  # option flags
        statement = reader.parameter()[1]
        if reader.at < len(payload):
            reader.parameter()  # the declarations of the parameters
        values = {}
        while reader.at < len(payload):
            name, value = reader.parameter()
            values[name] = value
        tokens = self.run(statement, values, kind=0xFF)
        return tokens + b"\x79" + struct.pack("<i", 0) + done(DONE_FINAL, kind=0xFE, command=0xE0)

    def run(self, statement, values, kind=0xFD):
        try:
            cursor = self.database.execute(statement, values)
            if cursor.description is None:
                return done(DONE_COUNT, max(cursor.rowcount, 0), kind, command=0xC3)
            rows, count = result_set(cursor)
            return rows + done(DONE_COUNT, count, kind)
        except sqlite3.Error as failure:
            return error(str(failure)) + done(DONE_ERROR, 0, kind)


def main():
    database_file = sys.argv[1]
    port = int(sys.argv[2]) if len(sys.argv) > 2 else 1433
    database = sqlite3.connect(database_file)
    if database.execute("select count(*) from sqlite_master where type = 'table'").fetchone()[0] == 0:
        with open(SCHEMA, encoding="utf-8") as schema:
            database.executescript(schema.read())
    database.close()
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    server = socketserver.ThreadingTCPServer(("127.0.0.1", port), Session)
    server.daemon_threads = True
    server.database_file = database_file
    server.serve_forever()


if __name__ == "__main__":
    main()
