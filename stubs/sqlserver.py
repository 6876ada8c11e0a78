#!/usr/bin/env python3
"""SQL Server stand-in for MassMail's own runs and tests; not SQL Server.

A small TDS 7.4 listener on 127.0.0.1 that hands every statement to SQLite, one SQLite file per
database in the data folder. It answers PRELOGIN (no encryption), LOGIN7 (opens the database named
in the login; master always exists), SQL batches and RPC calls. `CREATE DATABASE [name]` makes a
database file; `CREATE PROCEDURE name ... AS body` keeps the body in that database, and an RPC of
that name runs the body's statements with its parameters bound by name. SQLite errors go back as
ERROR tokens. Python 3's standard library only.

    python3 stubs/sqlserver.py PORT DATA_FOLDER
"""
import os
import re
import socketserver
import sqlite3
import struct
import sys
import uuid

COLLATION = bytes.fromhex('0904d00034')  # Latin1_General_CI_AS
PROCEDURES = '__procedures'
NVARCHAR, INTN, BITN, GUID, FLTN = 0xE7, 0x26, 0x68, 0x24, 0x6D


class SqlError(Exception):
    def __init__(self, number, message):
        super().__init__(message)
        self.number = number


def b_varchar(text):
    data = text.encode('utf-16-le')
    return bytes([len(text)]) + data


def us_varchar(text):
    return struct.pack('<H', len(text)) + text.encode('utf-16-le')


def token(kind, body):
    return bytes([kind]) + struct.pack('<H', len(body)) + body


def done(kind=0xFD, status=0, count=None):
    if count is not None and count >= 0:
        status |= 0x10
    return struct.pack('<BHHQ', kind, status, 0xC1, max(count or 0, 0))


def error(number, message, severity=16, proc=''):
    body = struct.pack('<iBB', number, 1, severity) + us_varchar(message) + b_varchar('stand-in') + b_varchar(proc) + struct.pack('<i', 1)
    return token(0xAA, body)


def column_type(values):
    """The TDS type of a result column, from the SQLite values in it."""
    kinds = {type(v) for v in values if v is not None}
    if kinds == {int}:
        return INTN
    if kinds and kinds <= {int, float}:
        return FLTN
    return NVARCHAR


def plp(text):
    data = text.encode('utf-16-le')
    return struct.pack('<QI', len(data), len(data)) + data + struct.pack('<I', 0) if data else struct.pack('<QI', 0, 0)


def result_set(description, rows):
    types = [column_type([row[i] for row in rows]) for i in range(len(description))]
    out = bytearray(b'\x81' + struct.pack('<H', len(description)))
    for (name, *_), kind in zip(description, types):
        out += struct.pack('<IHB', 0, 0x0009, kind)
        out += (struct.pack('<H', 0xFFFF) + COLLATION) if kind == NVARCHAR else b'\x08'
        out += b_varchar(name)
    for row in rows:
        out += b'\xd1'
        for value, kind in zip(row, types):
            if value is None:
                out += struct.pack('<Q', 0xFFFFFFFFFFFFFFFF) if kind == NVARCHAR else b'\x00'
            elif kind == INTN:
                out += b'\x08' + struct.pack('<q', value)
            elif kind == FLTN:
                out += b'\x08' + struct.pack('<d', value)
            else:
                out += plp(value.hex() if isinstance(value, bytes) else str(value))
    return bytes(out)


def statements(body):
    """Splits SQL text into whole statements, leaving ';' inside strings alone."""
    parts, current = [], ''
    for piece in body.split(';'):
        current += piece + ';'
        if sqlite3.complete_statement(current):
            if current.strip(' \t\r\n;'):
                parts.append(current)
            current = ''
    if current.strip(' \t\r\n;'):
        parts.append(current)
    return parts


class Reader:
    def __init__(self, data, pos=0):
        self.data, self.pos = data, pos

    def take(self, n):
        chunk = self.data[self.pos:self.pos + n]
        self.pos += n
        return chunk

    def unpack(self, fmt):
        return struct.unpack(fmt, self.take(struct.calcsize(fmt)))[0]

    def text(self, chars):
        return self.take(chars * 2).decode('utf-16-le')

    def value(self):
        """One RPC parameter value after its TYPE_INFO."""
        kind = self.unpack('<B')
        if kind in (INTN, BITN, GUID, FLTN):
            self.take(1)
            size = self.unpack('<B')
            raw = self.take(size)
            if size == 0:
                return None
            if kind == GUID:
                return str(uuid.UUID(bytes_le=raw))
            if kind == FLTN:
                return struct.unpack('<d' if size == 8 else '<f', raw)[0]
            return int.from_bytes(raw, 'little', signed=True)
        if kind == NVARCHAR:
            maxlen = self.unpack('<H')
            self.take(5)
            if maxlen != 0xFFFF:
                size = self.unpack('<H')
                return None if size == 0xFFFF else self.take(size).decode('utf-16-le')
            total = self.unpack('<Q')
            if total == 0xFFFFFFFFFFFFFFFF:
                return None
            data = bytearray()
            while True:
                chunk = self.unpack('<I')
                if chunk == 0:
                    return data.decode('utf-16-le')
                data += self.take(chunk)
        raise SqlError(8016, 'The stand-in does not take parameters of TDS type 0x%02X.' % kind)


class Connection(socketserver.BaseRequestHandler):
    def setup(self):
        self.packet_size = 4096
        self.db = None
        self.database = 'master'

    def finish(self):
        if self.db is not None:
            self.db.close()

    def receive(self):
        """One whole message: its packet type and the payload of all its packets."""
        kind, payload = None, bytearray()
        while True:
            header = self.read(8)
            if header is None:
                return None, None
            kind, status, length = struct.unpack('>BBH', header[:4])
            payload += self.read(length - 8) or b''
            if status & 0x01:
                return kind, bytes(payload)

    def read(self, n):
        data = bytearray()
        while len(data) < n:
            chunk = self.request.recv(n - len(data))
            if not chunk:
                return None
            data += chunk
        return bytes(data)

    def send(self, payload, kind=0x04):
        size = self.packet_size - 8
        chunks = [payload[i:i + size] for i in range(0, len(payload), size)] or [b'']
        for number, chunk in enumerate(chunks):
            status = 0x01 if number == len(chunks) - 1 else 0x00
            self.request.sendall(struct.pack('>BBHHBB', kind, status, len(chunk) + 8, 0, (number + 1) % 256, 0) + chunk)

    def handle(self):
        while True:
            kind, payload = self.receive()
            if kind is None:
                return
            if kind == 0x12:
                self.send(self.prelogin())
            elif kind == 0x10:
                reply, ok = self.login(payload)
                self.send(reply)
                if not ok:
                    return
            elif kind == 0x01:
                self.send(self.batch(payload))
            elif kind == 0x03:
                self.send(self.rpc(payload))
            elif kind == 0x06:
                self.send(done(status=0x20))

    def prelogin(self):
        options = [(0, bytes([11, 0, 0, 0, 0, 0])), (1, b'\x02'), (2, b'\x00'), (3, b'\x00' * 4), (4, b'\x00')]
        offset = len(options) * 5 + 1
        head, body = bytearray(), bytearray()
        for number, data in options:
            head += struct.pack('>BHH', number, offset + len(body), len(data))
            body += data
        return bytes(head + b'\xff' + body)

    def login(self, payload):
        self.packet_size = max(512, min(struct.unpack_from('<I', payload, 8)[0], 32767))
        offset, chars = struct.unpack_from('<HH', payload, 68)
        name = payload[offset:offset + chars * 2].decode('utf-16-le') or 'master'
        try:
            self.open(name)
        except SqlError as e:
            return error(e.number, str(e), 14) + done(status=0x02), False
        ack = struct.pack('<B', 1) + bytes([0x74, 0, 0, 4]) + b_varchar('Microsoft SQL Server') + bytes([11, 0, 0, 0])
        env = (token(0xE3, b'\x01' + b_varchar(self.database) + b_varchar('master'))
               + token(0xE3, b'\x07' + b'\x05' + COLLATION + b'\x00')
               + token(0xE3, b'\x04' + b_varchar(str(self.packet_size)) + b_varchar('4096')))
        return token(0xAD, ack) + env + done(), True

    def path(self, name):
        return os.path.join(self.server.folder, name.lower() + '.db')

    def open(self, name):
        if name.lower() != 'master' and not os.path.exists(self.path(name)):
            raise SqlError(4060, 'Cannot open database "%s" requested by the login. The login failed.' % name)
        self.db = sqlite3.connect(self.path(name), isolation_level=None, timeout=30)
        self.db.execute('CREATE TABLE IF NOT EXISTS %s (name TEXT PRIMARY KEY COLLATE NOCASE, body TEXT)' % PROCEDURES)
        self.database = name

    def run(self, sql, params, kind):
        """Runs the statements of sql: each one's rows, then a DONE token of kind with MORE set."""
        out = bytearray()
        for statement in statements(sql):
            cursor = self.db.execute(statement, params)
            if cursor.description:
                rows = cursor.fetchall()
                out += result_set(cursor.description, rows) + done(kind, 0x01, len(rows))
            else:
                out += done(kind, 0x01, cursor.rowcount)
        return out

    def batch(self, payload):
        sql = payload[struct.unpack_from('<I', payload)[0]:].decode('utf-16-le')
        try:
            created = re.match(r'(?is)\s*CREATE\s+DATABASE\s+\[?([^\]\s;]+)\]?\s*;?\s*$', sql)
            procedure = re.match(r'(?is)\s*CREATE\s+PROC(?:EDURE)?\s+(?:\[?dbo\]?\.)?\[?(\w+)\]?(.*?)\bAS\b(.*)$', sql)
            if created:
                if os.path.exists(self.path(created.group(1))):
                    raise SqlError(1801, "Database '%s' already exists." % created.group(1))
                sqlite3.connect(self.path(created.group(1))).close()
                return done()
            if procedure:
                if self.db.execute('SELECT 1 FROM %s WHERE name = ?' % PROCEDURES, (procedure.group(1),)).fetchone():
                    raise SqlError(2714, "There is already an object named '%s' in the database." % procedure.group(1))
                self.db.execute('INSERT INTO %s (name, body) VALUES (?, ?)' % PROCEDURES, (procedure.group(1), procedure.group(3)))
                return done()
            out = self.run(sql, {}, 0xFD)
            if out:
                out[-12] &= 0xFE  # the status of the last DONE: MORE cleared, the batch ends
            return bytes(out) or done()
        except (sqlite3.Error, SqlError) as e:
            return error(getattr(e, 'number', 50000), str(e)) + done(status=0x02)

    def rpc(self, payload):
        reader = Reader(payload, struct.unpack_from('<I', payload)[0])
        length = reader.unpack('<H')
        name = 'sp %d' % reader.unpack('<H') if length == 0xFFFF else reader.text(length)
        name = name.split('.')[-1].strip('[]')
        reader.take(2)
        try:
            params = {}
            while reader.pos < len(payload):
                key = reader.text(reader.unpack('<B')).lstrip('@')
                reader.take(1)
                params[key] = reader.value()
            row = self.db.execute('SELECT body FROM %s WHERE name = ?' % PROCEDURES, (name,)).fetchone()
            if row is None:
                raise SqlError(2812, "Could not find stored procedure '%s'." % name)
            out = self.run(row[0], params, 0xFF)
            return bytes(out) + b'\x79' + struct.pack('<i', 0) + done(0xFE)
        except (sqlite3.Error, SqlError) as e:
            return error(getattr(e, 'number', 50000), str(e), proc=name) + done(0xFE, 0x02)


class Server(socketserver.ThreadingTCPServer):
    daemon_threads = True
    allow_reuse_address = True


def main():
    port, folder = int(sys.argv[1]), sys.argv[2]
    os.makedirs(folder, exist_ok=True)
    server = Server(('127.0.0.1', port), Connection)
    server.folder = folder
    print('SQL Server stand-in on 127.0.0.1:%d, data in %s' % (port, folder), flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
