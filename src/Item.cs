/*
 * Models a small item that either sits still in the world or, once set moving, homes in on a fixed
 * screen point chosen by its Type. MiseNonStatic converts the item's world position to screen
 * coordinates and starts the motion. Each Deplacement call then recomputes the unit direction to
 * the target and advances by a speed that rises toward 4. Draw applies the view offset only to
 * static items.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BomberMaze
{
    class Item
    {
        public bool Statique;
        double vitesse;

        public double x, y;
        double Vx, Vy;

        public int joueur;
        public int Type;
        Texture2D ImageItem;

        public Item(int x,int y,int type,double vitesse,ContentManager Content)
        {
            this.x = x;this.y = y; Type = type; this.vitesse = vitesse;
            Vx = 0;Vy=0;
            joueur = 0;
            ImageItem = Content.Load<Texture2D>("Global/Item");
            // A positive speed makes the item move from the start; zero or less leaves it static.
            if (vitesse > 0)
                Statique = false;
            else
                Statique = true;
        }
        
        /// <summary>
        /// Sets (Vx, Vy) to the unit vector from (x, y) toward a target. The target is (12, 12) for
        /// types 0-6, (140, 336) for types 7-9, (Xexp, 320) for types 10-17, and (0, 0) for any
        /// other type. Example: from (15, 16) toward (12, 12), a is 3 and b is 4, giving Vx -0.6
        /// and Vy -0.8.
        /// </summary>
        public void CalculVitesse(int Xexp)
        {
            double a = 0, b = 0;
            int c = 0, d = 0;
            switch (Type)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                        c =12 ; d= 12;
                    break;
                case 7:
                case 8:
                case 9:
                    c = 140; d = 336;
                    break;
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                    c = Xexp; d = 320;
                    break;
            }
            a = x - c;b=y-d;
            Vy = -b / Math.Sqrt(a * a + b * b);
            Vx = -a / Math.Sqrt(a * a + b * b);
        }

        public void MiseNonStatic(int xEcran,int yEcran,int joueur,int Xexp)
        {
            this.joueur = joueur;
            // Subtracting the view offset turns world coordinates into screen coordinates, the
            // space the moving draw path uses.
            x = x - xEcran;
            y = y - yEcran;
            CalculVitesse(Xexp);
            Statique = false;
            // An item created static starts moving at speed 2.
            if (vitesse == 0)
                vitesse = 2;
        }

        public void Deplacement(int Xexp)
        {
            // Speed grows by 0.1 per call; any value above 4 is clamped back to 4.
            if (vitesse < 4)
                vitesse += 0.1;
            else if (vitesse > 4)
                vitesse = 4;

            CalculVitesse(Xexp);
            x += vitesse * Vx; y += vitesse * Vy;
        }

        public void Draw(SpriteBatch spriteBatch, int xEcran, int yEcran,int joueur,bool Animation)
        {
            if (joueur == this.joueur)
            {
                // The sprite cell is Type - 1, with ten 16-pixel cells per row, and -8 centres it
                // on the point. Type 12 reads (16, 16).
                if (Statique)
                    spriteBatch.Draw(ImageItem, new Vector2((float)(x - xEcran - 8), (float)(y - yEcran - 8)), new Rectangle((Type - 1) %10*16, (Type - 1) /10*16, 16, 16), Color.White);
                else if (Animation)
                    spriteBatch.Draw(ImageItem, new Vector2((float)(x - 8), (float)(y - 8)), new Rectangle((Type - 1) %10*16, (Type - 1) /10*16, 16, 16), Color.White);
            }
        }

    }
}
