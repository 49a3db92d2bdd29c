#!/usr/bin/env python3
"""Writes MonoGame .xnb files for the placeholder content (blank art).

XNB layout as MonoGame's ContentManager reads it: "XNB", platform 'd' (DesktopGL), version 5,
flags (0x40 = LZ4), file size, decompressed size, then the LZ4 block stream of: the type-reader
list, the shared-resource count and the asset itself.
"""
import struct


def _7bit(n):
    out = bytearray()
    while True:
        b = n & 0x7F
        n >>= 7
        out.append(b | (0x80 if n else 0))
        if not n:
            return bytes(out)


def _string(s):
    b = s.encode("utf-8")
    return _7bit(len(b)) + b


def _lz4(data):
    """A plain LZ4 block encoder: long runs of a repeated 4-byte pattern become matches."""
    out = bytearray()

    def length(n):
        while n >= 255:
            out.append(255)
            n -= 255
        out.append(n)

    def sequence(lit, match):
        out.append((min(len(lit), 15) << 4) | (min(match - 4, 15) if match else 0))
        if len(lit) >= 15:
            length(len(lit) - 15)
        out.extend(lit)
        if match:
            out.extend(struct.pack("<H", 4))
            if match - 4 >= 15:
                length(match - 4 - 15)

    start = i = 0
    n = len(data)
    while i + 4 <= n - 12:
        if i >= 4 and data[i:i + 4] == data[i - 4:i]:
            j = i
            while j < n - 12 and data[j] == data[j - 4]:
                j += 1
            if j - i >= 16:
                sequence(data[start:i], j - i)
                start = i = j
                continue
        i += 1
    sequence(data[start:], 0)
    return bytes(out)


def write(path, reader, body):
    payload = _7bit(1) + _string(reader) + struct.pack("<i", 0) + _7bit(0) + _7bit(1) + body
    packed = _lz4(payload)
    with open(path, "wb") as f:
        f.write(b"XNBd" + bytes([5, 0x40]) + struct.pack("<ii", 14 + len(packed), len(payload)) + packed)


TEXTURE = "Microsoft.Xna.Framework.Content.Texture2DReader"


def texture(path, width, height, rgba=(255, 255, 255, 255)):
    """A blank texture of one colour (SurfaceFormat.Color, one mip level)."""
    pixels = bytes(rgba) * (width * height)
    write(path, TEXTURE, struct.pack("<iiii", 0, width, height, 1) + struct.pack("<i", len(pixels)) + pixels)
