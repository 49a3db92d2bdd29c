/*
 * Builds a lookup of sprite rectangles from an XML file. Every "sprite" element with exactly five
 * attributes adds one rectangle, made from x, y, w and h, to a list in file order. It also maps
 * the element's n attribute to that list index. Sprites can then be fetched by index or by name.
 * An unknown name falls back to a sprite named "Default", and then to an empty rectangle.
 */
namespace _8_BIT_Zombie_Sim
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using Microsoft.Xna.Framework;

    internal class SpriteSheet
    {
        private Dictionary<string, int> spriteNames;

        private List<Rectangle> spriteLocations;

        public int numberOfSprites
        {
            get
            {
                return spriteLocations.Count;
            }
        }

        public SpriteSheet(string Filename)
        {
            using XmlTextReader reader = new XmlTextReader(Filename);
            // A null resolver stops the reader from fetching external resources such as DTDs.
            reader.XmlResolver = null;
            spriteNames = new Dictionary<string, int>();
            spriteLocations = new List<Rectangle>();
            // These locals persist across elements, so an attribute missing from x, y, w, h and n
            // keeps the value from the previous sprite.
            string name = "";
            int x = 0;
            int y = 0;
            int width = 0;
            int height = 0;

            while (reader.Read())
            {
                // Elements with any attribute count other than five are skipped without error.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "sprite" && reader.AttributeCount == 5)
                {
                    while (reader.MoveToNextAttribute())
                    {
                        switch (reader.Name)
                        {
                            case "x":
                                // Convert.ToInt32 throws on text that is not an integer, which
                                // aborts loading.
                                x = Convert.ToInt32(reader.Value);
                                break;

                            case "y":
                                y = Convert.ToInt32(reader.Value);
                                break;

                            case "h":
                                height = Convert.ToInt32(reader.Value);
                                break;

                            case "w":
                                width = Convert.ToInt32(reader.Value);
                                break;

                            case "n":
                                name = reader.Value;
                                break;
                        }
                    }

                    spriteLocations.Add(new Rectangle(x, y, width, height));
                    // The index is the position just added. A repeated name makes Dictionary.Add
                    // throw and stops the constructor.
                    spriteNames.Add(name, spriteLocations.Count - 1);
                }
            }
        }

        public Rectangle getSpriteLocation(int SpriteNumber)
        {
            // An index outside 0..numberOfSprites-1 throws.
            return spriteLocations[SpriteNumber];
        }

        public Rectangle getSpriteLocation(string SpriteName)
        {
            if (containsSprite(SpriteName))
            {
                return spriteLocations[spriteNames[SpriteName]];
            }

            // Example: requesting an absent name while "Default" exists returns the Default
            // rectangle instead of an empty one.
            if (containsSprite("Default"))
            {
                return spriteLocations[spriteNames["Default"]];
            }

            return new Rectangle(0, 0, 0, 0);
        }

        public bool containsSprite(string SpriteName)
        {
            int index;
            if (spriteNames.TryGetValue(SpriteName, out index))
            {
                return true;
            }

            return false;
        }
    }
}
