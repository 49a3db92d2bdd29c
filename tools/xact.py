#!/usr/bin/env python3
"""Writes the XACT files the game opens (an engine, a wave bank and sound banks), in the layout
MonoGame's AudioEngine, WaveBank and SoundBank read: one silent wave, every cue a simple cue that
plays it, one category and the public cue variable Vol."""
import struct

VOLUME_0DB = 180    # XACT's byte for 0 dB


def engine(path):
    header_size = 77
    categories = struct.pack("<BHHBHBB", 255, 0, 0, 0, 0, VOLUME_0DB, 2)
    variables = struct.pack("<Bfff", 1 | 4, 100.0, 0.0, 100.0)    # public, per cue
    cat_names, var_names = b"Global\0", b"Vol\0"
    cats = header_size
    vars_ = cats + len(categories)
    cat_names_at = vars_ + len(variables)
    var_names_at = cat_names_at + len(cat_names)
    head = b"XGSF" + struct.pack("<HHHIIB", 0, 42, 0, 0, 0, 1)
    head += struct.pack("<7H", 1, 1, 0, 0, 0, 0, 0)
    head += struct.pack("<11I", cats, vars_, 0, 0, 0, 0, cat_names_at, var_names_at, 0, 0, 0)
    assert len(head) == header_size
    open(path, "wb").write(head + categories + variables + cat_names + var_names)


def wavebank(path, name, seconds=0.1, rate=22050):
    data = bytes(2 * int(rate * seconds))    # 16-bit mono silence
    header_size = 4 + 4 + 4 + 5 * 8
    bank_data = struct.pack("<ii", 0, 1) + name.encode().ljust(64, b"\0") + struct.pack("<iii", 24, 0, 4)
    entries_at = header_size + len(bank_data)
    play_at = entries_at + 24
    fmt = 0 | (1 << 2) | (rate << 5) | (2 << 23) | (1 << 31)
    entry = struct.pack("<iIiiii", (len(data) // 2) << 4, fmt, 0, len(data), 0, 0)
    head = b"WBND" + struct.pack("<ii", 46, 44)
    head += struct.pack("<10i", header_size, len(bank_data), entries_at, 24, 0, 0, 0, 0, play_at, len(data))
    open(path, "wb").write(head + bank_data + entry + data)


def soundbank(path, wavebank_name, cues):
    header_size = 74
    names = b"".join(c.encode() + b"\0" for c in cues)
    bank_names_at = header_size
    cues_at = bank_names_at + 64
    sound_at = cues_at + 5 * len(cues)
    sound = struct.pack("<BHBhBHHB", 0, 0, VOLUME_0DB, 0, 0, 0, 0, 0)    # category 0, track 0 of bank 0
    names_at = sound_at + len(sound)
    head = b"SDBK" + struct.pack("<HHHIIB", 0, 43, 0, 0, 0, 1)
    head += struct.pack("<HHHHBHHH", len(cues), 0, 0, 0, 1, len(cues), len(names), 0)
    head += struct.pack("<10I", cues_at, 0, names_at, 0, 0, 0, bank_names_at, 0, 0, sound_at)
    assert len(head) == header_size
    simple = b"".join(struct.pack("<BI", 0, sound_at) for _ in cues)
    open(path, "wb").write(head + wavebank_name.encode().ljust(64, b"\0") + simple + sound + names)
