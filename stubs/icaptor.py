#!/usr/bin/env python3
"""Stand-in for an i-captor sensor unit on a serial line (a device, not rebuilt).

Opens a pseudo-terminal, links its slave at the path given (e.g. /dev/ttyUSB0) and answers Modbus
RTU functions 3 and 6 at any baud: an i-captor at address 42 serving its name (950-965), serial
(903-904), location (910-929), a tick (100), the averaging reset (115) and every register of
src/MBDataset.xml with values that move, with unit texts at their tag registers; at address 7 a
unit of another make serving its name. Ends on SIGTERM or SIGINT, removing the link.

Usage: python3 stubs/icaptor.py /dev/ttyUSB0
"""
import math
import os
import pty
import select
import signal
import struct
import sys
import termios
import time
import tty
import xml.etree.ElementTree as ET

ADDRESS, OTHER = 42, 7
SERIAL, LOCATION = 40123, 'Lab 3'
UNITS = {'Temp': 'degC', 'Level': 'mm', 'Count': 'pulses'}
MAP = [(row.findtext('Name'), int(row.findtext('MBReg')), row.findtext('tag'), int(row.findtext('DT')))
       for row in ET.parse(os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', 'src', 'MBDataset.xml'))
       .getroot().iter('Curvalues')]
avg_reset = 0


def crc16(data):
    crc = 0xFFFF
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return bytes([crc & 0xFF, crc >> 8])


def text(s, count):
    data = s.encode('ascii').ljust(2 * count, b'\0')
    return [data[i] << 8 | data[i + 1] for i in range(0, 2 * count, 2)]


def registers(address, now):
    """The registers a unit holds at this moment: {register: 16-bit value}."""
    regs = {}

    def put(start, values):
        regs.update(zip(range(start, start + len(values)), values))

    if address == OTHER:
        put(950, text('PowerMeter PM-10', 16))
        return regs
    put(950, text('i-captor IC-200 flow sensor', 16))
    put(903, [SERIAL >> 16, SERIAL & 0xFFFF])
    put(910, text(LOCATION, 20))
    put(100, [int(now / 0.25) & 0x7FFF])
    put(115, [avg_reset])
    for name, reg, tag, dt in MAP:
        if dt == 0:
            raw = int.from_bytes(struct.pack('>f', 20 + 5 * math.sin(now + reg)), 'big')
        elif dt == 1:
            raw = int(now * 10) & 0x7FFF
        else:
            raw = (0x80000000 + int(now * 10)) & 0xFFFFFFFF
        put(reg, [raw >> 16, raw & 0xFFFF] if dt != 1 else [raw])
        if tag is not None:
            put(int(tag), text(UNITS.get(name, ''), 6))
    return regs


def answer(frame):
    """The reply to one 8-byte request, or None for an address not served."""
    global avg_reset
    address, function = frame[0], frame[1]
    if address not in (ADDRESS, OTHER):
        return None
    reg, value = frame[2] << 8 | frame[3], frame[4] << 8 | frame[5]
    regs = registers(address, time.monotonic())
    if function == 3 and value <= 125 and all(r in regs for r in range(reg, reg + value)):
        body = bytes([address, 3, 2 * value]) + b''.join(regs[r].to_bytes(2, 'big') for r in range(reg, reg + value))
    elif function == 6 and address == ADDRESS and reg == 115:
        avg_reset = value
        print('write 115 = %d' % (value - 0x10000 if value & 0x8000 else value), flush=True)
        body = frame[:6]
    else:
        body = bytes([address, function | 0x80, 2 if function in (3, 6) else 1])
    return body + crc16(body)


def main(path):
    master, slave = pty.openpty()
    tty.setraw(slave)
    if os.path.lexists(path):
        os.unlink(path)
    os.symlink(os.ttyname(slave), path)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    # Requests sent while the unit was stopped (SIGSTOP) are never seen by it.
    signal.signal(signal.SIGCONT, lambda *_: termios.tcflush(master, termios.TCIFLUSH))
    print('i-captor %d at %s on %s' % (SERIAL, LOCATION, path), flush=True)
    buf = b''
    try:
        while True:
            select.select([master], [], [])
            buf += os.read(master, 1024)
            while len(buf) >= 8:
                if crc16(buf[:6]) != buf[6:8]:
                    buf = buf[1:]
                    continue
                reply = answer(buf[:8])
                buf = buf[8:]
                if reply:
                    os.write(master, reply)
    except KeyboardInterrupt:
        pass
    finally:
        os.unlink(path)
        os.close(master)
        os.close(slave)


if __name__ == '__main__':
    main(sys.argv[1])
