#!/usr/bin/env python3
"""Makes the placeholder (blank) art of both programs as .xnb files, at the sizes the code draws
them. Run from anywhere; the files it writes are kept in the repository, so a build needs neither
this script nor any content tool.

Blank means transparent, except where the code needs something to see: the 1x1 block and the dark
overlay that every bar, fade and blood particle is tinted from, the message box, the font sheets,
the actors (players, zombies, grenades, drops, cursors) and the launcher's sheet, which are opaque
white."""
import os
import xnb

ROOT = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..")
WHITE, CLEAR = (255, 255, 255, 255), (0, 0, 0, 0)
SCREEN = (1280, 720)


def texture(folder, asset, size, rgba=CLEAR):
    path = os.path.join(ROOT, folder, asset + ".xnb")
    os.makedirs(os.path.dirname(path), exist_ok=True)
    xnb.texture(path, size[0], size[1], rgba)


def game(asset, size=SCREEN, rgba=CLEAR):
    texture("002_8BITZombieSim/Content", asset, size, rgba)


# The launcher's sheet: 95 glyphs of 6x8 in one row (space to '~'), then the button sprite
# (launcher/sheet.xml holds the rectangles).
texture("001_DeadPixelsLauncher/Content", "launcher/sheet", (576, 16), WHITE)

# Sprite.firstLoad
for a in ["sprites/splash/xbox/splash", "sprites/splash/xbox/splash2", "sprites/splash/splash3", "sprites/splash/pc/splash",
          "sprites/splash/pc/splash2", "sprites/splash/pc/splash3", "sprites/splash/pc/splash4", "sprites/splash/pc/splash5",
          "Sprites/Effects/projection", "Sprites/Effects/cueMark", "Sprites/Menu/Preview", "Sprites/Menu/previewLinks"]:
    game(a)
game("sprites/splash/pc/drip", (500, 282))
game("sprites/splash/color", (2240, 720))
game("sprites/splash/swirl", (1500, 1500))
game("Sprites/Effects/pixelWipe", (750, 720))
game("Sprites/Effects/close", (16, 16))
game("Sprites/Effects/msgBox", (3, 3), WHITE)
game("Sprites/Effects/grain", (576, 324))
game("Sprites/Effects/dark", SCREEN, WHITE)
game("Sprites/Effects/smallCuts", (260, 50))
game("Sprites/Effects/largeCuts", (780, 60))
game("Sprites/Effects/scratch", (1, 720))
game("Sprites/Effects/block", (1, 1), WHITE)
for a, size in [("letters", (377, 12)), ("numbers", (88, 12)), ("borderlessLetters", (377, 12)), ("borderlessNumbers", (88, 12))]:
    game("Sprites/Font/" + a, size, WHITE)

# Sprite.mainLoad: controller prompts, about 25x25 each (keys.xml cuts the key sheet)
game("Sprites/buttons/keys", (250, 225))
for a in ["a", "B", "X", "Y", "back", "start", "down", "left", "right", "up", "leftBumper", "leftStick", "leftTrigger",
          "rightBumper", "rightStick", "rightTrigger"]:
    game("Sprites/buttons/360Buttons/" + a, (25, 25))
for i in range(1, 20):
    game("Sprites/buttons/3rdPartyButtons/%d" % i, (25, 25))
for i in range(13):
    game("Sprites/buttons/psxButtons/%d" % i, (25, 25))
for i in range(4):
    game("Sprites/buttons/psxButtons/dpad/%d" % i, (25, 25))
    game("Sprites/buttons/3rdPartyButtons/dpad/%d" % i, (25, 25))
game("Sprites/buttons/pcArrow", (25, 25))

# cut-scenes and city
for i in range(39):
    game("sprites/CutScene/%d" % i)
for a in ["sprites/CutScene/logoSubtitle", "sprites/CutScene/baracade"] + ["sprites/InGame/City/" + c for c in
          ["station", "stationEdges", "tunnel", "tunnelEdges", "mall", "mallEdges", "lastStandMallEdges", "laststandMall"]]:
    game(a)
game("sprites/InGame/City/road", (256, 84))
game("sprites/InGame/City/roadEdges", (256, 84))
for a in ["cityDay", "cityNight", "cityDawn"]:
    game("sprites/InGame/City/" + a, (1000, 58))
game("sprites/InGame/City/backBuildings", (1280, 60))
# Four facade sheets: each row of buildingStats.csv cuts (spritePos, 0|60|120|180, width, 60).
for i in range(4):
    game("Sprites/InGame/City/Buildings/%d" % i, (256, 240))

# players: heads, walk and stand rows, then one row of 30 per weapon class (gunSprite 120-330)
for i in range(10):
    game("Sprites/InGame/Character/character%d" % i, (210, 360), WHITE)
for i in range(17):
    game("Sprites/InGame/GunShots/%d" % i, (60, 60))
for a in ["stall", "hotdog", "pizza", "sandwich", "intermission", "skip", "back"]:
    game("Sprites/Refreshments/" + a)

# menus
for a in ["colorChunk", "plain", "controls", "selected", "burn"]:
    game("sprites/Menu/" + a)
game("sprites/Menu/facebook", (158, 35))
game("sprites/Menu/twitter", (158, 35))
for a in ["pressStart", "pressStartHighlight", "pressAnykey", "pressAnykeyHighlight"]:
    game("sprites/menu/" + a)

# zombies: 8x4 cells of 30x30, the same set with and without lighting
zombies = ["normal", "army", "armySpitter", "butcher", "speedButcher", "fed", "runner", "screamer", "spitter", "decayed", "fresh",
           "survivor", "venus", "streetWalker", "R", "boarder", "mama", "catalyst", "lickerMutant", "hound", "brute", "cracker",
           "protecterMutant", "hunter"] + ["player zombies/charzom%d" % i for i in range(1, 11)] + \
          ["Bosses/" + b for b in ["armyButcher", "boneJob", "crispy", "culu", "flayer", "ted"]]
for folder in ["Zombies", "NoLightingZombies"]:
    for z in zombies:
        game("Sprites/InGame/%s/%s" % (folder, z), (240, 120), WHITE)
for g in ["grenade", "flare", "fragGrenade", "incendiaryGrenade", "tankGrenade", "dynamite", "pipebomb", "holyhandgrenade", "molotov",
          "shockGrenade", "freezeGrenade"]:
    game("Sprites/InGame/grenades/" + g, (5, 7), WHITE)

# HUD
game("sprites/InGame/Hud/dpad", (40, 40))
game("sprites/InGame/Hud/background", (16, 16))
game("sprites/InGame/Hud/life", (5, 8))
game("sprites/InGame/Hud/items", (175, 14))
for a, size in [("lifeSplat", (110, 40)), ("smallLifeSplat", (110, 40)), ("itemSplat", (110, 40)), ("comboSplat", (70, 40)),
                ("contextSplat", (70, 20)), ("tutblood", SCREEN)]:
    game("sprites/InGame/Hud/splat/" + a, size)
for a in ["9mm", "5mm", "shotgun", "gas", "default", "tin", "flare", "nitrogen", "arrows", "energy", "caliber"]:
    game("sprites/InGame/Hud/ammo/" + a, (5, 8))

for i in range(12):
    game("sprites/InGame/insideBuildings/%d" % i)
for i in range(10):
    game("sprites/Credits/%d" % i)
game("sprites/cursor/arrow", (8, 8), WHITE)
game("sprites/cursor/crosshair", (15, 15), WHITE)

# objects; streetItems holds five props of 20x60 side by side (Street.prop)
for a in ["fwCandle", "fwShot", "fwFlare"]:
    game("sprites/InGame/Objects/" + a, (5, 5))
game("sprites/InGame/Objects/ratL", (8, 4))
game("sprites/InGame/Objects/ratR", (8, 4))
game("sprites/InGame/Objects/splats", (250, 25))
game("sprites/InGame/Objects/bigSplats", (250, 25))
game("sprites/InGame/Objects/streetItems", (100, 60))
game("sprites/InGame/Objects/flames", (15, 30))

game("sprites/InGame/Traders/trader dark")
game("sprites/InGame/Traders/trader light")
game("sprites/InGame/Traders/traders", (990, 23))
game("sprites/InGame/Traders/perks", (280, 40))
for a in ["coin", "health", "ammo"]:
    game("sprites/InGame/items/" + a, (72, 9), WHITE)
for i in range(3):
    game("sprites/InGame/grenades/blast/%d" % i, (100, 60))
for a, size in [("fire", (90, 30)), ("fire2", (90, 30)), ("shock", (16, 16)), ("ice", (30, 30)), ("shock2", (90, 30)),
                ("changeBlood", (16, 16)), ("rain", (5, 20)), ("pad", (86, 32))]:
    game("sprites/InGame/Other/" + a, size)
for i in range(3):
    game("sprites/Posters/%d" % i, (400, 600))
game("sprites/ui", (16, 16))

# achievements: 64x64 cells, six to a row (Achievements.xml)
game("sprites/Achievements/skullStat", (16, 16))
game("sprites/Achievements/Achievements", (384, 384))
game("sprites/Achievements/LockedAchievements", (384, 384))

game("sprites/Last Stand/wave")
game("sprites/The Solution/charSelect")
game("sprites/The Solution/charSelectClosed", (640, 380))
game("sprites/The Solution/selector", (22, 18))
game("sprites/The Solution/doors0", (256, 144))
game("sprites/The Solution/doors1", (256, 144))
game("sprites/The Solution/crate0", (20, 20))
game("sprites/The Solution/crate1", (20, 20))
game("sprites/The Solution/emilyRadio", (195, 185))

# effects: pixel shaders for SpriteBatch (SpriteEffect's vertex shader feeds vFrontColor and
# vTexCoord0)
HEAD = """#ifdef GL_ES
precision mediump float;
precision mediump int;
#endif
uniform sampler2D ps_s0;
varying vec4 vFrontColor;
varying vec4 vTexCoord0;
"""
PASS = HEAD + """void main()
{
	gl_FragColor = texture2D(ps_s0, vTexCoord0.xy) * vFrontColor;
}
"""
GREY = HEAD + """void main()
{
	vec4 c = texture2D(ps_s0, vTexCoord0.xy) * vFrontColor;
	float grey = dot(c.rgb, vec3(0.299, 0.587, 0.114));
	gl_FragColor = vec4(grey, grey, grey, c.a);
}
"""
# The shock glow samples the neighbours at SampleOffsets; as a placeholder its weight is 0, so
# the picture passes through.
SHOCK = HEAD.replace("uniform sampler2D", "uniform vec4 ps_uniforms_vec4[12];\nuniform sampler2D") + """void main()
{
	vec4 c = texture2D(ps_s0, vTexCoord0.xy);
	vec4 around = c;
	for (int i = 0; i < 12; i++)
		around = max(around, texture2D(ps_s0, vTexCoord0.xy + ps_uniforms_vec4[i].xy));
	gl_FragColor = mix(c, around, 0.0) * vFrontColor;
}
"""
for name, glsl in [("eyes", PASS), ("fire", PASS), ("blackAndWhite", GREY)]:
    os.makedirs(os.path.join(ROOT, "002_8BITZombieSim/Content/Effects"), exist_ok=True)
    xnb.effect(os.path.join(ROOT, "002_8BITZombieSim/Content/Effects", name + ".xnb"), glsl)
xnb.effect(os.path.join(ROOT, "002_8BITZombieSim/Content/Effects/shock.xnb"), SHOCK, 12)

# sound: every cue that Sound.cs, the game's code and weapons.csv play, each on one silent wave
import csv
import xact
SOUND = os.path.join(ROOT, "002_8BITZombieSim/Content")
weapons = list(csv.reader(open(os.path.join(SOUND, "data/weapons.csv"))))[1:]
sounds = ["alarm", "triggerAlarm", "rainOutside", "rainIndoors", "dying", "zombie loop", "refresh", "die", "feature",
          "ambush", "bite", "blip", "cash", "cock", "coin", "crack", "discard", "doorslam", "empty", "endStarter", "equip", "film",
          "firework", "growl", "heal", "luck", "motor", "move", "PowerUp", "radio", "rats", "rooster", "scratch", "select",
          "selectX", "shatter", "shot", "solRadio", "spit", "spray", "starter", "typeWriter", "undeath", "whine", "zap"]
sounds += sorted({w[i] for w in weapons for i in (13, 14)} - {"n/a"} - set(sounds))
xact.engine(os.path.join(SOUND, "SoundBox.xgs"))
xact.wavebank(os.path.join(SOUND, "Wave Bank.xwb"), "Wave Bank")
xact.soundbank(os.path.join(SOUND, "Sound.xsb"), "Wave Bank", sounds)
xact.soundbank(os.path.join(SOUND, "Music.xsb"), "Wave Bank", ["Sonata", "lastmall", "ordering", "Music", "StalkingTheDead", "intro", "MenuMusic"])
