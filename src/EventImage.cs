/*
 * Shows one of eleven kinds of image notice, with its textures picked by Type and by the language
 * flag. Every piece goes through RealDraw. In Phase 0 and Phase 2, RealDraw splits the image into
 * top and bottom halves that slide horizontally 10 pixels per tempPhase step; in Phase 1 it draws
 * the image whole. Phase, tempPhase, TempsAff and fileAttente are public and nothing here advances
 * them, so the owner drives the timing. Draw shows a notice only in its player's view, unless
 * joueur is 0.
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
    class EventImage
    {
        Texture2D Image1, Image2;
        Vector2 Position;

        /// <summary>
        /// nbr is the number drawn from the digit strips. The constructor sets it only for Type 3;
        /// other types use whatever the owner writes.
        /// </summary>
        public int TempsAff, tempPhase, Phase, fileAttente, Type, joueur,nbr;

        public EventImage(int x , int y , int tempsAff, int Type,ContentManager content,int joueur)
        {
            Phase = 0;
            // tempPhase starts at 20, so in Phase 0 the two halves begin 200 pixels to either side
            // of Position.
            tempPhase = 20;
            fileAttente = 0;
            Position = new Vector2(x, y);
            TempsAff = tempsAff;
            this.Type = Type;
            // For Type 3 the joueur argument carries the power image number instead, and the
            // notice is shown to every player.
            if (Type == 3)
            {
                nbr = joueur;
                joueur = 0;
            }
            this.joueur = joueur;
            Chargement(content);
        }

        private void Chargement(ContentManager Content)
        {
            string Bloc = "";
            // Langue 1 selects the FR folders; any other value selects EN.
            if (Global.Langue == 1)
                Bloc = "FR";
            else
                Bloc = "EN";
            // Types 2 and 6 load only a digit strip, into Image2 and Image1 respectively. Types 3,
            // 5, 7, 10 and 11 load only Image1. A Type outside 1-11 loads nothing.
            switch(Type)
            {
                case 1:
                    Image1 = Content.Load<Texture2D>("Message/Combo");
                    Image2 = Content.Load<Texture2D>("Message/Cnbr");
                    break;
                case 2:
                    Image2 = Content.Load<Texture2D>("Message/NbrB");
                    break;
                case 3:
                    // For nbr 4 with English selected the path is Pouvoirs/EN/Power4.
                    Image1 = Content.Load<Texture2D>("Pouvoirs/"+Bloc+"/Power"+nbr.ToString());
                    break;
                case 4:
                    Image1 = Content.Load<Texture2D>("Message/"+Bloc+"/AffBonus");
                    Image2 = Content.Load<Texture2D>("Message/NbrFlBon");
                    break;
                case 5:
                    Image1 = Content.Load<Texture2D>("Message/"+Bloc+"/AffBonus");
                    break;
                case 6:
                    Image1 = Content.Load<Texture2D>("Message/NbrG");
                    break;
                case 7:
                    Image1 = Content.Load<Texture2D>("Message/"+Bloc+"/SuccesDebloque");
                    break;
                case 8:
                    Image1 = Content.Load<Texture2D>("Message/"+Bloc+"/Monde");
                    Image2 = Content.Load<Texture2D>("Message/Gnbr");
                    break;
                 case 9:
                    Image1 = Content.Load<Texture2D>("Message/"+Bloc+"/Niveau");
                    Image2 = Content.Load<Texture2D>("Message/Gnbr");
                    break;
                 case 10:
                    Image1 = Content.Load<Texture2D>("Message/"+Bloc+"/LvL+");
                    break;
                 case 11:
                    Image1 = Content.Load<Texture2D>("Message/"+Bloc+"/LvL+2");
                    break;
            }
        }

        /// <summary>
        /// Draws one source rectangle with the phase effect. In Phase 0 the top half sits
        /// 10*tempPhase pixels left and the bottom half the same distance right, and they line up
        /// at tempPhase 0. In Phase 2 they part by 10*(20-tempPhase), so at tempPhase 20 they are
        /// still joined and at 0 they are 200 pixels either side. In Phase 1 the whole rectangle is
        /// drawn once.
        /// </summary>
        private void RealDraw(SpriteBatch spriteBatch, Texture2D image, Vector2 position, Rectangle rectangle, Color couleur)
        {
            Rectangle uniteCopie = rectangle; Rectangle miseACopie = rectangle;
            Vector2 position1 = position; Vector2 position2 = position;
            switch (Phase)
            {
                case 0:
                    // The bottom half's source Y and screen Y both move down by half the full
                    // height. This is computed before Height is halved, so the halves join when
                    // the X offsets are zero.
                    miseACopie.Y += miseACopie.Height / 2; position2.Y += miseACopie.Height / 2;
                    uniteCopie.Height = uniteCopie.Height / 2; position1.X -= 10 * tempPhase;
                    miseACopie.Height = miseACopie.Height / 2; position2.X += 10 * tempPhase;
                    break;
                case 2:
                    miseACopie.Y += miseACopie.Height / 2; position2.Y += miseACopie.Height / 2;
                    uniteCopie.Height = uniteCopie.Height / 2; miseACopie.Height = miseACopie.Height / 2;
                    position1.X += 10 * (20 - tempPhase);
                    position2.X -= 10 * (20 - tempPhase);
                    break;
            }
            spriteBatch.Draw(image, position1, uniteCopie, couleur);
            if (Phase != 1)
                spriteBatch.Draw(image, position2, miseACopie, couleur);
        }

        /// <summary>
        /// Applies the same split effect with the whole texture as the source rectangle.
        /// </summary>
        private void RealDraw(SpriteBatch spriteBatch, Texture2D image, Vector2 position, Color couleur)
        {
            Rectangle uniteCopie = new Rectangle(0, 0, image.Width, image.Height);
            Rectangle miseACopie = new Rectangle(0, 0, image.Width, image.Height);
            Vector2 position1 = position; Vector2 position2 = position;
            switch (Phase)
            {
                case 0:
                    miseACopie.Y += miseACopie.Height / 2; position2.Y += miseACopie.Height / 2;
                    uniteCopie.Height = uniteCopie.Height / 2; position1.X -= 10 * tempPhase;
                    miseACopie.Height = miseACopie.Height / 2; position2.X += 10 * tempPhase;
                    break;
                case 2:
                    miseACopie.Y += miseACopie.Height / 2; position2.Y += miseACopie.Height / 2;
                    uniteCopie.Height = uniteCopie.Height / 2; miseACopie.Height = miseACopie.Height / 2;
                    position1.X += 10 * (20 - tempPhase);
                    position2.X -= 10 * (20 - tempPhase);
                    break;
            }
            spriteBatch.Draw(image, position1, uniteCopie, couleur);
            if (Phase != 1)
                spriteBatch.Draw(image, position2, miseACopie, couleur);
        }

        public void Draw(SpriteBatch spriteBatch, int joueur)
        {
            // A notice with joueur 0 appears in every player's view; any other value matches only
            // that player.
            if (joueur == this.joueur || this.joueur == 0)
            {
                switch (Type)
                {
                    case 1:
                        RealDraw(spriteBatch, Image1, Position, Color.White);
                        // Two-digit numbers take two 15x21 cells: tens at +70 and units at +82. So
                        // nbr 37 reads strip X 45 and then X 105.
                        if (nbr > 9)
                        {
                            RealDraw(spriteBatch, Image2, new Vector2(Position.X + 70, Position.Y), new Rectangle(nbr / 10 * 15, 0, 15, 21), Color.White);
                            RealDraw(spriteBatch, Image2, new Vector2(Position.X + 82, Position.Y), new Rectangle(nbr % 10 * 15, 0, 15, 21), Color.White);
                        }
                        else
                        {
                            // A single digit 2 draws no number, only Image1.
                            if (nbr != 2)
                                RealDraw(spriteBatch, Image2, new Vector2(Position.X + 70, Position.Y), new Rectangle(nbr * 15, 0, 15, 21), Color.White);
                        }
                        break;
                    case 2:
                        if (nbr != 0)
                        {
                            if (nbr > 9)
                            {
                                // Without a title, the digits sit around Position: tens at -7 and
                                // units at +8.
                                RealDraw(spriteBatch, Image2, new Vector2(Position.X - 7, Position.Y), new Rectangle(nbr / 10 * 15, 0, 15, 21), Color.White);
                                RealDraw(spriteBatch, Image2, new Vector2(Position.X + 8, Position.Y), new Rectangle(nbr % 10 * 15, 0, 15, 21), Color.White);
                            }
                            else
                                RealDraw(spriteBatch, Image2, Position, new Rectangle(nbr * 15, 0, 15, 21), Color.White);
                        }
                        else
                        {
                            // For nbr 0, three cells are drawn: strip X 165 at -15, digit 0 in
                            // place, and strip X 150 at +19.
                            RealDraw(spriteBatch, Image2, new Vector2(Position.X - 15, Position.Y), new Rectangle(165, 0, 15, 21), Color.White);
                            RealDraw(spriteBatch, Image2, Position, new Rectangle(0, 0, 15, 21), Color.White);
                            RealDraw(spriteBatch, Image2, new Vector2(Position.X + 19, Position.Y), new Rectangle(150, 0, 15, 21), Color.White);
                        }
                        break;
                    case 3:
                        // Type 3 ignores Position and centres the image on X 160 at Y 100.
                        RealDraw(spriteBatch, Image1, new Vector2(160 - Image1.Width / 2, 100), Color.White);
                        break;
                    case 4:
                        // Type 4 always uses the second 200x24 band of the sheet and puts its
                        // number at +139 and +152.
                        RealDraw(spriteBatch, Image1, Position, new Rectangle(0, 24, 200, 24), Color.White);
                        if (nbr > 9)
                        {
                            RealDraw(spriteBatch, Image2, new Vector2(Position.X + 139, Position.Y), new Rectangle(nbr / 10 * 15, 0, 15, 21), Color.White);
                            RealDraw(spriteBatch, Image2, new Vector2(Position.X + 152, Position.Y), new Rectangle(nbr % 10 * 15, 0, 15, 21), Color.White);
                        }
                        else
                            RealDraw(spriteBatch, Image2, new Vector2(Position.X + 139, Position.Y), new Rectangle(nbr * 15, 0, 15, 21), Color.White);
                        break;
                    case 5:
                        // Type 5 picks band nbr of the same sheet, so nbr 3 reads Y 72.
                        RealDraw(spriteBatch, Image1, Position, new Rectangle(0, 24 * nbr, 200, 24), Color.White);
                        break;
                    case 6:
                        if (nbr > 9)
                        {
                            // Type 6 draws its digits from Image1, with the same -7/+8 placement
                            // as type 2.
                            RealDraw(spriteBatch, Image1, new Vector2(Position.X - 7, Position.Y), new Rectangle(nbr / 10 * 15, 0, 15, 21), Color.White);
                            RealDraw(spriteBatch, Image1, new Vector2(Position.X + 8, Position.Y), new Rectangle(nbr % 10 * 15, 0, 15, 21), Color.White);
                        }
                        else
                            RealDraw(spriteBatch, Image1, Position, new Rectangle(nbr * 15, 0, 15, 21), Color.White);
                        break;
                    case 7:
                        RealDraw(spriteBatch, Image1, Position, Color.White);
                        break;
                    case 8:
                        RealDraw(spriteBatch, Image1, Position, Color.White);
                        if (nbr > 9)
                        {
                            // Type 8 puts its digits after the title, at +72 and +84.
                            RealDraw(spriteBatch, Image2, new Vector2(Position.X + 72, Position.Y), new Rectangle(nbr / 10 * 15, 0, 15, 21), Color.White);
                            RealDraw(spriteBatch, Image2, new Vector2(Position.X + 84, Position.Y), new Rectangle(nbr % 10 * 15, 0, 15, 21), Color.White);
                        }
                        else
                            RealDraw(spriteBatch, Image2, new Vector2(Position.X + 72, Position.Y), new Rectangle(nbr * 15, 0, 15, 21), Color.White);
                        break;
                    case 9:
                        RealDraw(spriteBatch, Image1, Position, Color.White);
                        // Type 9 draws a single digit cell at nbr*15, placed 80 right and 2 down.
                        RealDraw(spriteBatch, Image2, new Vector2(Position.X + 80, Position.Y +2), new Rectangle(nbr * 15, 0, 15, 21), Color.White);
                        break;
                    case 10:
                        RealDraw(spriteBatch, Image1, Position, Color.White);
                        break;
                     case 11:
                        RealDraw(spriteBatch, Image1, Position, Color.White);
                        break;
                }
            }
        }
    }
}
