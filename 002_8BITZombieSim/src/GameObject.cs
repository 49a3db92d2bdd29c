/*
 * Moves, expires, culls and draws one sprite in a side-scrolling world whose position packs four
 * values: X is the horizontal world position, Y the ground line the sprite stands on, Z a height
 * lifted above that line, and W a rotation angle. Each update adds the velocity vector to all four
 * components, so velocity.W spins the sprite. The object is then retired after a frame count or
 * when it leaves the area around the camera, and draw places it relative to the same camera
 * offset. An optional solid box lets callers test a foot position against it, and the nested
 * comparer orders objects by Y.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace _8_BIT_Zombie_Sim
{
    class GameObject
    {
        /// <summary>
        /// Cleared by update when the lifetime or off-screen rule fires; draw does nothing once it
        /// is false.
        /// </summary>
        public bool alive;

        public Vector4 pos;
        /// <summary>
        /// Collision rectangle set only by makeSolid; it is not moved when pos changes later.
        /// </summary>
        Rectangle box;
        Vector4 velocity;

        /// <summary>
        /// Frames counted so far and the lifetime limit; a limit of zero means the object never
        /// expires by age.
        /// </summary>
        int counter;
        int targetCounter;
        /// <summary>
        /// When true, update kills the object once it strays too far from the camera or rises too
        /// high.
        /// </summary>
        bool ifOffScreen;

        Texture2D texture;
        /// <summary>
        /// Source rectangle within the texture; an empty rectangle means draw uses the whole
        /// texture.
        /// </summary>
        Rectangle boundingBox;
        public bool disposable;
        Color color;

        public bool solid;

        /// <summary>
        /// Overloads differ in whether they set a lifetime (int) or off-screen removal (bool), and
        /// the other one stays zero or false; colour defaults to white when not given.
        /// </summary>
        public GameObject(Vector4 iPos, Texture2D iTexture, Vector4 iVelocity, int iTargetCounter)
        {
            alive = true;
            pos = iPos;
            velocity = iVelocity;
            texture = iTexture;
            targetCounter = iTargetCounter;
            boundingBox = new Rectangle();
            color = Color.White;
        }
        public GameObject(Vector4 iPos, Texture2D iTexture, Vector4 iVelocity, bool iIfOffScreen)
        {
            alive = true;
            pos = iPos;
            velocity = iVelocity;
            texture = iTexture;
            ifOffScreen = iIfOffScreen;
            boundingBox = new Rectangle();
            color = Color.White;
        }
        public GameObject(Vector4 iPos, Texture2D iTexture, Vector4 iVelocity, int iTargetCounter, Rectangle iBoundingBox)
        {
            alive = true;
            pos = iPos;
            velocity = iVelocity;
            texture = iTexture;
            targetCounter = iTargetCounter;
            boundingBox = iBoundingBox;
            color = Color.White;
        }
        public GameObject(Vector4 iPos, Texture2D iTexture, Vector4 iVelocity, bool iIfOffScreen, Rectangle iBoundingBox)
        {
            alive = true;
            pos = iPos;
            velocity = iVelocity;
            texture = iTexture;
            ifOffScreen = iIfOffScreen;
            boundingBox = iBoundingBox;
            color = Color.White;
        }
        public GameObject(Vector4 iPos, Texture2D iTexture, Vector4 iVelocity, int iTargetCounter, Rectangle iBoundingBox, Color iColor)
        {
            alive = true;
            pos = iPos;
            velocity = iVelocity;
            texture = iTexture;
            targetCounter = iTargetCounter;
            boundingBox = iBoundingBox;
            color = iColor;
        }
        public GameObject(Vector4 iPos, Texture2D iTexture, Vector4 iVelocity, bool iIfOffScreen, Rectangle iBoundingBox, Color iColor)
        {
            alive = true;
            pos = iPos;
            velocity = iVelocity;
            texture = iTexture;
            ifOffScreen = iIfOffScreen;
            boundingBox = iBoundingBox;
            color = iColor;
        }
        /// <summary>
        /// This is the only overload that sets disposable; the others leave it false.
        /// </summary>
        public GameObject(Vector4 iPos, Texture2D iTexture, Vector4 iVelocity, bool iIfOffScreen, Rectangle iBoundingBox, Color iColor, bool iDisposable)
        {
            disposable = iDisposable;
            alive = true;
            pos = iPos;
            velocity = iVelocity;
            texture = iTexture;
            ifOffScreen = iIfOffScreen;
            boundingBox = iBoundingBox;
            color = iColor;
        }

        /// <summary>
        /// The box is centred on X and extends upward from Y by its height: pos (100, 400) with
        /// iBox (40, 20) gives Rectangle(80, 380, 40, 20).
        /// </summary>
        public void makeSolid(Point iBox)
        {
            box = new Rectangle((int)(pos.X - iBox.X / 2), (int)pos.Y - iBox.Y, iBox.X, iBox.Y);
            solid = true;
        }

        public bool collide(Vector2 iPos)
        {
            if (solid)
            {
                // The probe is 50 wide and 20 tall, centred on iPos.X with its bottom edge at
                // iPos.Y, so it covers a foot-sized strip.
                Rectangle droppedBox = new Rectangle((int)(iPos.X - 25), (int)iPos.Y - 20, 50, 20);
                // Intersect yields an empty rectangle when the two do not overlap, so any other
                // result counts as a hit.
                if (Rectangle.Intersect(droppedBox, box) != new Rectangle())
                {
                    return true;
                }
            }
            return false;
        }

        public void update(int camera)
        {
            // Adding all four components moves X, Y and height Z and advances rotation W in one
            // step.
            pos = pos + velocity;
            if (targetCounter != 0)
            {
                counter += 1;
                // The test is equality, so with targetCounter 3 the object dies on the third
                // update.
                if (counter == targetCounter)
                {
                    alive = false;
                }
            }
            if (ifOffScreen == true)
            {
                // The object stays alive from 300 left of the camera to 1580 right of it, and a Z
                // above 720 also ends it.
                if (pos.X < camera - 300 || pos.X > camera + 1580|| pos.Z > 720)
                {
                    alive = false;
                }
            }
        }

        public void draw(int camera)
        {
            if (alive == true)
            {
                // A Y of exactly -1 skips the camera cull, so such objects are drawn wherever they
                // are.
                if (pos.Y != -1f)
                {
                    // The drawing margin, 500 left and 1780 right of the camera, is wider than the
                    // kill range in update.
                    if (pos.X < camera - 500 || pos.X > camera + 1780)
                    {
                        return;
                    }
                }
                if (boundingBox == new Rectangle())
                {
                    // Spinning sprites pivot on their centre, while still ones use a bottom-centre
                    // origin so pos marks where they stand; Z is subtracted from Y to lift the
                    // sprite, and all drawing is scaled by 5.
                    if (pos.W != 0 || velocity.W != 0)
                    {
                        Sprite.batch.Draw(texture, new Vector2(pos.X - camera, pos.Y - pos.Z), null, color, pos.W, new Vector2(texture.Width / 2, texture.Height / 2), 5f, SpriteEffects.None, 1f);
                        return;
                    }
                    Sprite.batch.Draw(texture, new Vector2(pos.X - camera, pos.Y - pos.Z), null, color, 0f, new Vector2(texture.Width / 2, texture.Height), 5f, SpriteEffects.None, 1f);
                    return;
                }
                // Same origin rule, measured on the source rectangle instead of the whole texture.
                if (pos.W != 0 || velocity.W != 0)
                {
                    Sprite.batch.Draw(texture, new Vector2(pos.X - camera, pos.Y - pos.Z), boundingBox, color, pos.W, new Vector2(boundingBox.Width / 2, boundingBox.Height / 2), 5f, SpriteEffects.None, 1f);
                }
                else
                {
                    Sprite.batch.Draw(texture, new Vector2(pos.X - camera, pos.Y - pos.Z), boundingBox, color, 0f, new Vector2(boundingBox.Width / 2, boundingBox.Height), 5f, SpriteEffects.None, 1f);
                }
            }
        }

        /// <summary>
        /// Orders by Y ascending, so a sort puts objects with smaller Y first; equal Y compares as
        /// equal.
        /// </summary>
        public class ObjectComparer : IComparer<GameObject>
        {
            public int Compare(GameObject x, GameObject y)
            {
                if (x.pos.Y>y.pos.Y)
                {
                    return 1;
                }
                if (x.pos.Y == y.pos.Y)
                {
                    return 0;
                }
                return -1;
            }
        }
    }
}
