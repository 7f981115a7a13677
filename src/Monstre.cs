/*
 * Models one monster: its pixel position, a speed and a number of lives chosen by its type, damage
 * taken against a health bar, and sprite drawing. ChargementMonstre must run after the constructor
 * and before any drawing or damage, because it loads the textures and sets health to 18, lives and
 * speed. Degat lowers VieReel and hands off to Tuer, which trades spare lives for refills and
 * starts an invincibility window. The class sets TempsInvinsible but never counts it down itself.
 * DrawMonstre draws the body, blinking while invincible, then calls AffVie for the icons and
 * health bar.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;



namespace BomberMaze
{
    class Monstre
    {
        /// <summary>
        /// Pixel coordinates in the world; every draw subtracts the screen offset XEcran/YEcran.
        /// </summary>
        public int Xpos;
        public int Ypos;
        public int Type;
        /// <summary>
        /// Set to 32 on load and raised by VitesseMonstre on each MouvementAnnime call.
        /// </summary>
        public int deplacement;
        Texture2D monstre, ImageClone, ImageVie;
        public int Direction;
        /// <summary>
        /// Walk-cycle counter kept in 0..31 by MouvementAnnime.
        /// </summary>
        public int animation; 
        public int VitesseMonstre;

        /// <summary>
        /// Spare lives held beyond the current bar: 0 for most types, 1 for type 7 and 9 for type
        /// 8.
        /// </summary>
        public int vie;
        public int TempsInvinsible; // Permet d'attendre avant de se prendre un autre dégat
        public int Liberation; //comme le soucx mais du monstre

        /// <summary>
        /// Any non-zero value draws the monster from the player sheet instead of the monster sheet.
        /// </summary>
        public int Clone;
        /// <summary>
        /// Current bar; 18 is full, and AffVie uses 18 minus this to pick the bar row.
        /// </summary>
        public double VieReel;

        public bool Mort;
        public bool Annimal;
        public bool Folie;


        /// <summary>
        /// Sets only position, type and Annimal; everything else stays unset until
        /// ChargementMonstre.
        /// </summary>
        public Monstre(int x, int y, int type)
        {
            Xpos = x;
            Ypos = y;
            Type = type;
            Annimal = false;
        }
        /// <summary>
        /// Hits are ignored entirely while TempsInvinsible is non-zero. Example: VieReel 18 and
        /// valeur 20 give -2, which calls Tuer.
        /// </summary>
        public void Degat(double valeur)
        {
            // Limité pour ne pas être capable de tous retuer du premier coup
            if (TempsInvinsible == 0)
            {
                VieReel -= valeur;
                if (VieReel <= 0)
                    Tuer();
            }
        }

        /// <summary>
        /// Each loop pass spends one life and adds 18, until health is positive or lives run out.
        /// Example: VieReel -30 with vie 9 gives -12 then 6, leaving vie 7, not dead, and 300 ticks
        /// of invincibility.
        /// </summary>
        private void Tuer()
        {
            if (TempsInvinsible == 0)
            {
                Mort = true;
                // Mort is set first, and any life spent in the loop clears it again.
                if (vie > 0)
                {
                    while (vie > 0 && VieReel <= 0)
                    {
                        VieReel += 18;
                        vie--;
                        Mort = false;
                        TempsInvinsible = 300;
                        // Type 8 only sets Liberation while it still has lives left after this
                        // refill.
                        if (Type == 8 && vie != 0)
                            Liberation = 5;
                    }
                }
            }
        }
        public void ChargementMonstre(ContentManager Content)
        {
            monstre = Content.Load<Texture2D>("Global/Monstres");
            ImageClone = Content.Load<Texture2D>("Global/Perso");
            ImageVie = Content.Load<Texture2D>("Global/Vie");
            Folie = false;
            VieReel = 18;
            Direction = 5;
            animation = 0;
            deplacement = 32;
            Mort = false;
            Liberation = 0;
            Clone = 0;
            vie = 0;

            // Lives depend on type; any other type keeps 0.
            if (Type == 7) vie = 1;
            if (Type == 8) vie = 9;

            // Speed per type; a type outside 0..8 leaves VitesseMonstre unchanged.
            switch (Type)
            {
                case 0:
                    VitesseMonstre = 1;
                    break;
                case 1:
                    VitesseMonstre = 2;
                    break;
                case 2:
                    VitesseMonstre = 2;
                    break;
                case 3:
                    VitesseMonstre = 1;
                    break;
                case 4:
                    VitesseMonstre = 4;
                    break;
                case 5:
                    VitesseMonstre = 2;
                    break;
                case 6:
                    VitesseMonstre = 2;
                    break;
                case 7:
                    VitesseMonstre = 4;
                    break;

                case 8:
                    VitesseMonstre = 4;
                    break;

            }



        }

        /// <summary>
        /// The frame step is (speed+1)/2 in integer maths, so speeds 1 and 2 step by 1 and speed 4
        /// steps by 2.
        /// </summary>
        public void MouvementAnnime()
        {
            deplacement += VitesseMonstre;
            animation += (VitesseMonstre + 1) / 2;
            if (animation > 31)
                animation -= 32;
        }

        /// <summary>
        /// Draws nothing while MalusDisparition is set. Icons sit 7 px above the sprite, and bars
        /// are drawn 8 px in.
        /// </summary>
        public void AffVie(SpriteBatch spriteBatch, int XEcran, int YEcran, bool MalusDisparition)
        {
            if (MalusDisparition == false)
            {
                if (Folie)
                    spriteBatch.Draw(ImageVie, new Vector2(Xpos - XEcran, Ypos - YEcran - 7), new Rectangle(0, 120, 7, 7), Color.White);
                if (Annimal && Folie)
                {
                    spriteBatch.Draw(ImageVie, new Vector2(Xpos - XEcran, Ypos - YEcran - 7), new Rectangle(0, 120, 7, 7), Color.White);
                    spriteBatch.Draw(ImageVie, new Vector2(Xpos - XEcran + 8 + 17, Ypos - YEcran - 7), new Rectangle(7, 120, 7, 7), Color.White);
                }
                else if (Annimal)
                    spriteBatch.Draw(ImageVie, new Vector2(Xpos - XEcran, Ypos - YEcran - 7), new Rectangle(7, 120, 7, 7), Color.White);

                // With one spare life, the top row shows the live bar and the lower row shows a
                // full bar. The source row is 5*(18-VieReel), so VieReel 12 reads y=30.
                if (vie == 1)
                {
                    spriteBatch.Draw(ImageVie, new Vector2(Xpos - XEcran + 8, Ypos - YEcran - 12), new Rectangle(0, 5 * (18 - (int)VieReel), 16, 5), Color.White);
                    spriteBatch.Draw(ImageVie, new Vector2(Xpos - XEcran + 8, Ypos - YEcran - 6), new Rectangle(0, 0, 16, 5), Color.White);
                }
                else if (vie == 0)
                    spriteBatch.Draw(ImageVie, new Vector2(Xpos - XEcran + 8, Ypos - YEcran - 6), new Rectangle(0, 5 * (18 - (int)VieReel), 16, 5), Color.White);
                else
                {
                    // Only type 8 draws a bar for two or more spare lives. Example: vie 5 reads
                    // row 115-25=90; vie 9 reads 135-45=90 on top, with row 90 below it.
                    if (Type == 8)
                    {
                        if (vie < 6)
                        {
                            spriteBatch.Draw(ImageVie, new Vector2(Xpos - XEcran + 8, Ypos - YEcran - 6), new Rectangle(0, 23 * 5 - 5 * vie, 16, 5), Color.White);
                        }
                        else
                        {
                            spriteBatch.Draw(ImageVie, new Vector2(Xpos - XEcran + 8, Ypos - YEcran - 12), new Rectangle(0, 27 * 5 - 5 * vie, 16, 5), Color.White);
                            spriteBatch.Draw(ImageVie, new Vector2(Xpos - XEcran + 8, Ypos - YEcran - 6), new Rectangle(0, 90, 16, 5), Color.White);
                        }
                    }

                }


            }
        }





        /// <summary>
        /// The source column is XcaseMonstre*32 + Type*96, so type 2 at frame 1 reads x=224.
        /// </summary>
        public void DrawMonstre(SpriteBatch spriteBatch, int XEcran, int YEcran, int XcaseMonstre, int YcaseMonstre, bool MalusDisparition)
        {
            if (Clone == 0)
            {
                // Blink rule: hidden when TempsInvinsible%4 is 1, and below 120 also hidden on
                // every odd value. So 121 and 119 are hidden and 118 is shown.
                if (TempsInvinsible % 4 != 1 && (TempsInvinsible % 2 != 1 || TempsInvinsible >= 120))
                    spriteBatch.Draw(monstre, new Vector2(Xpos - XEcran, Ypos - YEcran - 3), new Rectangle(XcaseMonstre * 32 + Type * 32 * 3, YcaseMonstre * 32, 32, 32), Color.White);
            }
            else
                spriteBatch.Draw(ImageClone, new Vector2(Xpos - XEcran, Ypos - YEcran - 3), new Rectangle(XcaseMonstre * 32 + 288, YcaseMonstre * 32 + 128, 32, 32), Color.White);

            // The bar is drawn after the body so it sits on top.
            AffVie(spriteBatch, XEcran, YEcran, MalusDisparition);


        }
    }
}
