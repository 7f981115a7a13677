/*
 * Stores one player's eight key bindings and serialises them whole with a BinaryFormatter. The
 * constructor fills presets for player numbers 0, 1 and 2. Any other number leaves every binding
 * at the enum's zero value, Keys.None.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace BomberMaze
{
    [Serializable]
    class Touche
    {
        public Keys toucheHAUT, toucheBAS, toucheGAUCHE, toucheDROITE, toucheBOMBE, toucheDETO, touchePAUSE,touchePOUV;        

        public Touche(int joueur)
        {
            if (joueur ==0)
            {
                // Presets 0 and 2 share the arrow keys but differ in bomb, detonate and power
                // keys. Presets 0 and 1 share X and C, and all three use P to pause.
                toucheBAS = Keys.Down; toucheHAUT = Keys.Up; toucheGAUCHE = Keys.Left; toucheDROITE = Keys.Right; toucheBOMBE = Keys.W; toucheDETO = Keys.X; touchePAUSE = Keys.P; touchePOUV = Keys.C; 
            }
            else if (joueur ==1)
            {
                toucheBAS = Keys.S; toucheHAUT = Keys.Z; toucheGAUCHE = Keys.Q; toucheDROITE = Keys.D; toucheBOMBE = Keys.Space; toucheDETO = Keys.X; touchePAUSE = Keys.P; touchePOUV = Keys.C; 
            }
            else if (joueur ==2)
            {
                toucheBAS = Keys.Down; toucheHAUT = Keys.Up; toucheGAUCHE = Keys.Left; toucheDROITE = Keys.Right; toucheBOMBE = Keys.K; toucheDETO = Keys.L; touchePAUSE = Keys.P; touchePOUV = Keys.M;
            }
        }

        public void Save(BinaryFormatter serializer, FileStream file)
        {
            serializer.Serialize(file, this);
        }
    }
}
