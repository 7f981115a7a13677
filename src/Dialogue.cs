/*
 * Runs one dialogue box that slides up, types its text out one character per Update, holds it,
 * then slides back down. phase goes 0 (rising), 1 (typing, then holding), 2 (falling) and 3
 * (finished). Update does nothing while EnAttante is true. The text is fetched from DataTexte
 * once, at construction. Draw shows the panel at Yfond, the portrait cell and the current partial
 * line.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BomberMaze
{
    class Dialogue
    {
        public int phase = 0;
        /// <summary>
        /// Yfond starts at 376; 23 steps of 4 pixels bring it to 284, the same height ForceHaut
        /// sets.
        /// </summary>
        int CaracAffiche, CaracAfficheMax, CompteurPhase = 0, tempsAffichage,Type1,Type2,Type3,LigneAfficheMax,LigneAffiche,Yfond =376;
        Texture2D FondDailogue, Perso;
        string Texte, LigneAff;
        SpriteFont police;
        DataTexte dataTexte;

        public bool EnAttante;
        public int idPerso;

        public Dialogue( int idPerso1, int type1, bool EnAttante, ContentManager Content,int type2 = 0 /*optionel*/, int type3 = 0)
        {
            idPerso = idPerso1;
            Type3 = type3;
            Type2 = type2;
            Texte = ""; LigneAff = "";
            dataTexte = new DataTexte();
            FondDailogue = Content.Load<Texture2D>("Message/DialoqueFond");
            Perso = Content.Load<Texture2D>("Message/Portrait");
            police = Content.Load<SpriteFont>("Message/Info");
            Type1= type1;
            this.EnAttante = EnAttante;
            tempsAffichage = 220;
            CaracAfficheMax = 0;
            // When the box is not waiting, the slide-up counter is armed at once, so the next
            // Update already moves the panel.
            if (!EnAttante)
                EnMonvement();
            // CaracAfficheMax is read only after ChargerTexte, because it is the length of the
            // loaded text.
            ChargerTexte();CaracAfficheMax = Texte.Length;
        }

        public void EnMonvement()
        {
            // Both slides last 23 steps at 4 pixels each, which is 92 pixels in total.
            CompteurPhase = 23;
        }

        public void Update()
        {
            if (!EnAttante)
            {
                switch (phase)
                {
                    case 0:
                        if (CompteurPhase > 0)
                        {
                            CompteurPhase -=1;
                            Yfond -= 4;
                        }
                        else
                            phase = 1;
                        break;
                    case 1:
                        CaracAffiche += 1;
                        PreparationAff();
                        break;
                    case 2:
                        if (CompteurPhase > 0)
                        {
                            CompteurPhase -= 1;
                            Yfond += 4;
                        }
                        else
                            phase = 3;
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds LigneAff as the first CaracAffiche characters of Texte. When every character is
        /// shown, LigneAffiche reaches LigneAfficheMax. Later calls then show the full text while
        /// tempsAffichage counts down from 220 and starts the slide down at zero. Example: a
        /// 40-character text is complete on the 40th call of phase 1.
        /// </summary>
        private void PreparationAff()
        {
            char[] caracteresSelect1 = new char[CaracAffiche];
            if (LigneAffiche != LigneAfficheMax)
            {
                if (LigneAffiche == 0)
                {
                    LigneAff = "";
                    // An empty text skips the copy. Its maximum is 0, so the first call ends
                    // typing at once.
                    if (Texte != "")
                    {
                        Texte.CopyTo(0, caracteresSelect1, 0, CaracAffiche);
                        for (int i = 0; i < CaracAffiche; i++)
                            LigneAff += caracteresSelect1[i].ToString();
                    }
                    if (CaracAffiche >= CaracAfficheMax)
                    {
                        CaracAffiche = 3;
                        LigneAffiche = 1;
                    }
                }
            }
            else
            {
                LigneAff = Texte;
                tempsAffichage -= 1;
                if (tempsAffichage == 0)
                {
                    phase = 2;
                    EnMonvement();
                }
            }
        }

        /// <summary>
        /// Jumps the panel straight to its fully raised height without changing phase or the
        /// counter.
        /// </summary>
        public void ForceHaut()
        {
            Yfond = 284;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(FondDailogue, new Vector2(0, Yfond), Color.White);
            // A negative idPerso draws no portrait. Otherwise the 80-pixel cell is column idPerso
            // % 10 and row idPerso / 10, so 23 reads (240, 160).
            if (idPerso > -1)
                spriteBatch.Draw(Perso, new Vector2(1, 17 + Yfond), new Rectangle(idPerso % 10 * 80, idPerso / 10 * 80, 80, 80), Color.White);
            // Text appears only while typing, holding or falling, not during the rise or after
            // phase 3.
            if (phase ==1 ||phase ==2)
            {
                spriteBatch.DrawString(police, LigneAff, new Vector2(87,Yfond + 25), Color.White);
            }
        }

        private void ChargerTexte()
        {
                // PreparationAff compares LigneAffiche against this value of 1 to decide when
                // typing is complete.
                LigneAfficheMax = 1;
                Texte = dataTexte.LigneTexte(10, Type1, Type2, "", Type3);
        }

    }
}
