/*
 * Reads a sprite atlas layout from an XML file once, in the constructor, into a list of rectangles
 * and a name-to-index map that stay in step. Lookups then go by list index or by name, falling
 * back first to a sprite named Default and then to an empty rectangle.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Dead_Pixels_Launcher
{
    class Spritesheet
    {
        Dictionary<string, int> spriteNames;
        List<Rectangle> spriteLocations;
        public int numberOfSprites 
        {
            get
            {
                return spriteLocations.Count;
            }
        }

        public Spritesheet(string Filename)
        {
            using XmlTextReader reader = new XmlTextReader(Filename);
            // With no resolver the reader does not fetch external DTDs or entities; the using
            // declaration disposes it when the constructor returns.
            reader.XmlResolver = null;

            spriteNames = new Dictionary<string, int>();
            spriteLocations = new List<Rectangle>();
            string name = "";
            // These persist across sprites, so a sprite element that lacks x, y, w, h or n reuses
            // the previous sprite's value.
            int x = 0, y=0, w=0, h=0;
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element: //The node is an element.

                        // Only sprite elements with exactly five attributes are read; unknown
                        // attribute names are skipped but still count toward five, and
                        // Convert.ToInt32 throws on a non-numeric value.
                        if (reader.Name == "sprite" && reader.AttributeCount == 5)
                        {
                            while (reader.MoveToNextAttribute())
                            {
                                switch (reader.Name)
                                {
                                    case "x":
                                        x = Convert.ToInt32(reader.Value);
                                        break;
                                    case "y":
                                        y = Convert.ToInt32(reader.Value);
                                        break;
                                    case "h":
                                        h = Convert.ToInt32(reader.Value);
                                        break;
                                    case "w":
                                        w = Convert.ToInt32(reader.Value);
                                        break;
                                    case "n":
                                        name = reader.Value;
                                        break;
                                }
                            }
                            spriteLocations.Add(new Rectangle(x, y, w, h));
                            // The stored index is the position of the rectangle just added, so the
                            // third sprite maps to 2. A repeated name makes Dictionary.Add throw
                            // after its rectangle is already in the list.
                            spriteNames.Add(name, spriteLocations.Count - 1);
                        }
                        break;
                }
            }

        }

        public Rectangle getSpriteLocation(int SpriteNumber)
        {
            return spriteLocations[SpriteNumber];
        }

        /// <summary>
        /// A name missing from the sheet does not throw; it returns the Default sprite if one
        /// exists, otherwise a zero-size rectangle at the origin.
        /// </summary>
        public Rectangle getSpriteLocation(string SpriteName)
        {
            if (containsSprite(SpriteName))
            {
                return spriteLocations[spriteNames[SpriteName]];
            }
            else if (containsSprite("Default"))
            {
                return spriteLocations[spriteNames["Default"]];
            }

            return new Rectangle(0, 0, 0, 0);
        }
        public bool containsSprite(string SpriteName)
        {
            int value;
            if(spriteNames.TryGetValue(SpriteName, out value))
            {
                return true;
            }
            return false;
        }

    }
}
