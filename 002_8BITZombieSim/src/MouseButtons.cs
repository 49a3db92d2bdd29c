/*
 * Enumerates mouse inputs, scroll directions included, with None as the final member.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace _8_BIT_Zombie_Sim
{
    public enum MouseButtons { leftClick, rightClick, middleMouse, scrollUp, scrollDown, button1, button2, None }
}
