/*
 * Entry point that creates the Principal game, runs its loop, and disposes it through using when
 * the loop ends.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace BomberMaze
{
    static class Program
    {
        static void Main(string[] args)
        {
            using (Principal game = new Principal())
            {
                game.Run();
            }
        }
    }
}
