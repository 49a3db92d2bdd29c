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


EFFECT = "Microsoft.Xna.Framework.Content.EffectReader"


def effect(path, glsl, offsets=0):
    """An MGFX version 10 OpenGL effect with one technique, one pass and a pixel shader only, so
    SpriteBatch keeps its own vertex shader. The shader samples ps_s0 (the Texture parameter);
    offsets > 0 adds the float2 array SampleOffsets[offsets] in the pixel constant buffer
    ps_uniforms_vec4, one register per element."""
    def string(s):
        return _string(s)

    code = glsl.encode("ascii")
    texture_index = 1 if offsets else 0
    out = bytearray()
    if offsets:
        out += struct.pack("<i", 1) + string("ps_uniforms_vec4") + struct.pack("<hi", 16 * offsets, 1) + struct.pack("<iH", 0, 0)
    else:
        out += struct.pack("<i", 0)
    out += struct.pack("<i", 1)                                     # one shader: the pixel shader
    out += bytes([0]) + struct.pack("<i", len(code)) + code
    out += bytes([1, 0, 0, 0, 0]) + string("ps_s0") + bytes([texture_index])   # sampler: 2D, slot 0, no state
    out += bytes([1, 0]) if offsets else bytes([0])                 # constant buffers used
    out += bytes([0])                                               # no vertex attributes
    params = []
    if offsets:
        element = bytes([1, 3]) + string("") + string("") + struct.pack("<i", 0) + bytes([1, 2]) + struct.pack("<ii", 0, 0) + struct.pack("<ff", 0, 0)
        params.append(bytes([1, 3]) + string("SampleOffsets") + string("") + struct.pack("<i", 0) + bytes([1, 2])
                      + struct.pack("<i", offsets) + element * offsets + struct.pack("<i", 0))
    params.append(bytes([3, 7]) + string("Texture") + string("") + struct.pack("<i", 0) + bytes([0, 0]) + struct.pack("<ii", 0, 0))
    out += struct.pack("<i", len(params)) + b"".join(params)
    out += struct.pack("<i", 1) + string("SpriteBatch") + struct.pack("<i", 0)
    out += struct.pack("<i", 1) + string("P0") + struct.pack("<iii", 0, -1, 0) + bytes([0, 0, 0])
    out += b"MGFX"
    key = zlib_crc(bytes(out))
    mgfx = b"MGFX" + bytes([10, 0]) + struct.pack("<i", key) + bytes(out)
    write(path, EFFECT, struct.pack("<i", len(mgfx)) + mgfx)


def zlib_crc(data):
    import zlib
    return struct.unpack("<i", struct.pack("<I", zlib.crc32(data)))[0]
