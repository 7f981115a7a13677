/*
 * Holds one bomb's grid cell, its Temps value and its owner joueur. The constructor always starts
 * a bomb with dur false and leaves joueur at its default 0.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BomberMaze
{
    class Bombe
    {
        public int Xbombe, Ybombe,Temps,joueur;

        public bool dur;

        public Bombe(int Xbombe, int Ybombe, int temps)
        {
            this.Xbombe = Xbombe;
            this.Ybombe = Ybombe;
            Temps = temps;
            dur = false;
        }


    }
}
