#!/usr/bin/env python3
"""Makes the placeholder (blank) art of both programs as .xnb files. Run from the project root;
the files it writes are kept in the repository, so a build needs neither this script nor any
content tool."""
import os
import xnb

ROOT = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..")


def texture(folder, asset, width, height):
    path = os.path.join(ROOT, folder, asset + ".xnb")
    os.makedirs(os.path.dirname(path), exist_ok=True)
    xnb.texture(path, width, height)


# The launcher's sheet: 95 glyphs of 6x8 in one row (space to '~'), then the button sprite
# (launcher/sheet.xml holds the rectangles).
texture("001_DeadPixelsLauncher/Content", "launcher/sheet", 576, 16)
