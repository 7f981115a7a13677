/*
 * Holds the player's state: smoothed pixel position, stats scaled by class and level, timed
 * power-ups and penalties, a trailing afterimage while accelerating, damage with gamepad rumble,
 * and drawing with overlays. ChargementPerso runs once; Difficultes must already be set because it
 * picks the starting lives. InitalisationBonus resets stats through RAZBost. ChargementLvl runs
 * per level and allocates the trail arrays, so it must come before DrawPerso. UpdatePerso is the
 * per-tick countdown of timers. DrawPerso records the current frame into the trail on every call
 * it makes while not giant.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace BomberMaze
{
    class Perso
    {


        Texture2D perso, persoTransp, bulles, ImageBouclier, ImageToucherBeni, ImageGlace, ImageGperso;
        private const int NBRACC = 12;    // Permet de régler la taille du serpent (2 points après le numero correspond à 10 pixels
        /// <summary>
        /// Running score; reset to 0 in ChargementPerso.
        /// </summary>
        public long score;
        public long scoreVu; //score du lvl précedent
        public int Classe;
        public int directionMemoire;
        public int tempsAvantMap;
        public int Xpos;    // Position du personnage en temps que pixel en x
        public int Ypos;   // Position du personnage en temps que pixel en y

        /// <summary>
        /// Multipliers built by RAZBost from the level and the lClasse row; Degat divides incoming
        /// damage by bostDef.
        /// </summary>
        public double bostVie;
        public double bostDef;
        public int Difficultes; // nb malus et bonus 1: 1 malus 3: 3 bonus 4: 3 malus
        /// <summary>
        /// Current health; 23 is the full value used by InitalisationBonus and ChargementLvl.
        /// </summary>
        public double VieReel;
        public double bostAtk;
        public double bostOr;

        public int BouclierReel;
        public int Fragment;
        public int Direction;
        public int animation;      // Varie entre 0 et 32 pour donner 4 images de marche
        public int puissance;       // 2 veux dire que sa explosion est de 2 case a partir de la bombe
        public int NbrBombeMax;   // Sensé être un facteur * 2 pour le score
        public int vie;
        /// <summary>
        /// Counted down by UpdatePerso; Degat ignores hits while it is non-zero, and DrawPerso
        /// blinks from it.
        /// </summary>
        public int TempsInvinsible;
        /// <summary>
        /// Penalty timer: when UpdatePerso sees it at 1, every malus flag and Annimal are cleared
        /// before it drops to 0.
        /// </summary>
        public int TempsMalus;
        public int TypePerso;
        public int bombeposer;

        public int SuperPouvoir;
        public int temps;
        /// <summary>
        /// Set to 240 by ChargementLvl only when the player is alive.
        /// </summary>
        public int TempsAvApparition;

        public int AnnimationBulle;       // La bulle stop l'annimation
        public int TempsDeJeu;            // en vu de mettre un temps en dernier ecran

        public int AnimationBouclier;
        public int AnimationPouvoirBeni;
        public int AnimationGlace;        // 0-40
        public int TempsGlace;            // le nb en vrai

        /// <summary>
        /// Any non-zero value swaps the normal sprite for the large 80x80 one and skips trail and
        /// overlays.
        /// </summary>
        public int TempsGeant;            // temps en mms

        public float VitessePerso;     /* Si joueur peux se déplacé 2 pixel d'un coup alors ca va */
        /// <summary>
        /// While positive, it forces a move speed of 5, blocks damage in Degat, and makes DrawPerso
        /// draw the trail.
        /// </summary>
        public int Acceleration;

        /// <summary>
        /// Trail history of NBRACC slots, with index 0 the newest position and sheet cell.
        /// </summary>
        int[] Xacc, Yacc, XCaseAcc, YCaseAcc;

        public string Name;
        public bool Mort;
        public bool Detonateur;
        public bool FlamePassente;
        public bool MurPassente;
        public bool MalusBombeMise;
        public bool MalusBombeTemps;
        public bool BombePassante;
        public bool bouclier;
        public bool MalusVitesse;
        public bool MalusBmbeNonPosse;
        public bool Aquabulle;
        public bool Carte;
        public bool Boussole;
        public bool MalusInverseTouche;
        public bool MalusTramblement;
        public bool AttFusion;
        public bool AttClone;
        public bool ToucherBeni;
        public bool MalusIllusion;
        public bool ProtecGlace;
        public bool Annimal;
        public bool NoProtectionVoid;
        public bool MalusDisparition;
        /// <summary>
        /// Rumble countdown: Degat sets 2, and UpdatePerso stops the vibration when it passes 1.
        /// </summary>
        private int tempsTramblement = 0;



        /// <summary>
        /// Shifts every slot one step older, dropping index NBRACC-1, then writes the newest entry
        /// at 0.
        /// </summary>
        private void UpAcc(int Xcase, int Ycase)
        {
            for (int i = NBRACC - 2; i >= 0; i--)
            {
                Xacc[i + 1] = Xacc[i];
                Yacc[i + 1] = Yacc[i];
                XCaseAcc[i + 1] = XCaseAcc[i];
                YCaseAcc[i + 1] = YCaseAcc[i];
            }
            Xacc[0] = Xpos;
            Yacc[0] = Ypos;
            XCaseAcc[0] = Xcase;
            YCaseAcc[0] = Ycase;
        }
        /// <summary>
        /// Draws only the even slots, each (NBRACC-i)/2 times: slot 0 six times and slot 10 once,
        /// so copies near the player stack most.
        /// </summary>
        private void AccDraw1(SpriteBatch spriteBatch, int XEcran, int YEcran)
        {
            for (int i = 0; i < NBRACC; i++)
                if (i % 2 == 0)
                    for (int u = 0; u < (NBRACC - i) / 2; u++)
                        spriteBatch.Draw(persoTransp, new Vector2(Xacc[i] - XEcran, Yacc[i] - YEcran - 3), new Rectangle(XCaseAcc[i] * 32 + TypePerso % 10 * 96, TypePerso / 10 * 128 + YCaseAcc[i] * 32, 32, 32), Color.White);

        }


        /// <summary>
        /// Same trail in reverse order, each even slot drawn i/2 times (slot 0 none, slot 10 five).
        /// DrawPerso calls it after the body for row 3 so the trail lands on top there.
        /// </summary>
        private void AccDraw2(SpriteBatch spriteBatch, int XEcran, int YEcran)
        {
            for (int i = NBRACC - 1; i >= 0; i--)
                if (i % 2 == 0)
                    for (int u = 0; u < i / 2; u++)
                        spriteBatch.Draw(persoTransp, new Vector2(Xacc[i] - XEcran, Yacc[i] - YEcran - 3), new Rectangle(XCaseAcc[i] * 32 + TypePerso % 10 * 96, TypePerso / 10 * 128 + YCaseAcc[i] * 32, 32, 32), Color.White);

        }




        /// <summary>
        /// Float position accumulated by DeplacerPerso; Xpos/Ypos are its truncation to whole
        /// pixels.
        /// </summary>
        public float XVirtuel;  /*Pour avoir un déplacement doux sur le personnage*/
        public float YVirtuel;


        /// <summary>
        /// x and y act as direction multipliers. The speed is changed only for this step and
        /// restored at the end, so VitessePerso keeps its base value. Example: base 2 with
        /// MalusVitesse moves 1 px; Acceleration overrides to 5 even with the malus.
        /// </summary>
        public void DeplacerPerso(int x, int y)
        {
            float VitessVrai = VitessePerso;
            if (MalusVitesse)
                VitessePerso /= 2;
            if (Acceleration > 0)
                VitessePerso = 5;

            XVirtuel += x * VitessePerso;
            YVirtuel += y * VitessePerso;

            Xpos = (int)XVirtuel;
            Ypos = (int)YVirtuel;

            VitessePerso = VitessVrai;
        }


        /// <summary>
        /// Meant to run once per tick; each counter stops at 0.
        /// </summary>
        public void UpdatePerso()
        {
            if (tempsTramblement == 1)
                GamePad.SetVibration(PlayerIndex.One, 0, 0);

            if (tempsTramblement != 0) tempsTramblement--;
            if (TempsInvinsible != 0) TempsInvinsible--;
            // Clearing at 1 rather than 0 means ChargementLvl's TempsMalus=1 wipes penalties on
            // the next update.
            if (TempsMalus == 1)
            {
                MalusBombeMise = false;
                MalusVitesse = false;
                MalusBmbeNonPosse = false;
                MalusBombeTemps = false;
                MalusInverseTouche = false;
                MalusTramblement = false;
                MalusIllusion = false;
                MalusDisparition = false;
                Annimal = false;
            }
            if (TempsMalus != 0) TempsMalus--;
        }

        /// <summary>
        /// A shield is consumed first and sets 360 invincibility ticks, so the same hit then fails
        /// the check below and does no harm.
        /// </summary>
        public void Degat(float valeur)
        {

            if (bouclier)
            {
                bouclier = false;
                TempsInvinsible = 360;
            }

            if (TempsInvinsible == 0 && Acceleration == 0)
            {
                tempsTramblement = 2;
                // Damage is divided by defence. Example: valeur 11 with bostDef 1.1 removes 10.
                VieReel -= valeur / bostDef;
                GamePad.SetVibration(PlayerIndex.One, 0.65f, 0.65f);
                if (VieReel <= 0)
                {
                    GamePad.SetVibration(PlayerIndex.One, 0.9f, 0.9f);
                    // Health is clamped at 0 on death, and a stronger rumble is started.
                    VieReel = 0;
                    Mort = true;
                }
            }
        }


        /// <summary>
        /// Loads all player textures and sets lives by Difficultes: 2 by default, 1 for 1, 4 for 3
        /// and 3 for 4.
        /// </summary>
        public void ChargementPerso(ContentManager Content, string Name)
        {
            perso = Content.Load<Texture2D>("Global/Perso");
            persoTransp = Content.Load<Texture2D>("Global/PersoTransp");
            bulles = Content.Load<Texture2D>("Global/Bulle");
            ImageBouclier = Content.Load<Texture2D>("Global/Bouclier");
            ImageToucherBeni = Content.Load<Texture2D>("Global/ToucherBeni");
            ImageGlace = Content.Load<Texture2D>("Pouvoirs/AnimeProtecGlace");
            ImageGperso = Content.Load<Texture2D>("Global/MonstrePerso");



            this.Name = Name;

            TempsDeJeu = 0;
            AttFusion = false;
            bouclier = false;
            ToucherBeni = false;


            vie = 2;
            if (Difficultes == 1) vie = 1;
            if (Difficultes == 3) vie = 4;
            if (Difficultes == 4) vie = 3;

            SuperPouvoir = 5;//les clé donnent du pouvoir
            score = 0;


           



        }

        /// <summary>
        /// Per-level reset. It allocates the trail and fills every slot with the current position,
        /// so the first afterimages stack on the player.
        /// </summary>
        public void ChargementLvl()
        {


            Xacc = new int[NBRACC];
            Yacc = new int[NBRACC];
            XCaseAcc = new int[NBRACC];
            YCaseAcc = new int[NBRACC];

            for (int i = 0; i < NBRACC; i++)
            {
                Xacc[i] = Xpos;
                Yacc[i] = Ypos;
                XCaseAcc[i] = 1;
                YCaseAcc[i] = 0;
            }

            scoreVu = 0;

            // Health is refilled only if the player is at 0 or below; otherwise it carries over.
            if (VieReel <= 0) VieReel = 23;
            BouclierReel = 0;
            TempsMalus = 1;
            tempsAvantMap = 100;
            ProtecGlace = false;

            Annimal = false;

            bombeposer = 0;
            TempsGeant = 0;
            Direction = 4;
            animation = 0;
            bombeposer = 0;
            NoProtectionVoid = false;

            if (Mort == false)
                TempsAvApparition = 240;
        }


        /// <summary>
        /// One row per Classe. Columns as RAZBost reads them: 0 attack, 1 defence, 2 gold, 3 life.
        /// Each unit is worth 0.02, and row 0 is neutral.
        /// </summary>
        public static int[,] lClasse = new int[,]{{0, 0, 0, 0}, 
                                                    {5, -5, 0, 0},           // bebe 1
                                                    {-5, 0, 5, 0},           // bebe 2
                                                    {-5, 5, 0, 0},           // bebe 3
                                                    {0, 0, -5, 5},           // bebe 4
                                                    {-5, 10, -5, 0},         // 5
                                                    {10, 0, -5, -5},         //  6
                                                    {0, -10, 15, -5},        //  7
                                                    {5, 10, -10, -5},        //  8
                                                    {-5, -10, 25, -10},      //  9
                                                    {30, -20, 0, -10},       //  10
                                                    {10, 5, -25, 20},        //  11
                                                    {20, -30, 10, 0},        //  12
                                                    {-10, -10, 30, -10},     //  13
                                                    {-15, -10, 0, 25},       //  14
                                                    {25, 20, -30, -15},      //  15
                                                    {20, 10, -15, -15},      //  16
                                                    {-30, 30, -30, 30},      //  17
                                                    {30, -30, -30, 30},      //  18
                                                    {30, -5, -15, -10},      //  19
                                                    {5, 5, 5, -15},          //  20
                                                    {0, 25, 0, -25},         //  21
                                                    {-10, 15, -5, 0},        //  22
                                                    {-15, -20, 10, 25},      //  23
                                                    {25, 0, -25, 0},         //  24
                                                    {-15, 30, -5, 0},        //  25
                                                    {-5, -5, -10, 30},       //  26
                                                    {30, -10, -10, 0},       //  27
                                                    {-5, -10, 30, -5},       //  28
                                                    {10, 5, -10, 5},         //  29
                                                    {-10, 20, -30, 30}};     //  30


        /// <summary>
        /// Each boost is 1 + 0.02 per level above 1, plus the class column over 50. Example: level
        /// 6, Classe 10 gives attack 1.1+0.6=1.7, defence 1.1-0.4=0.7, gold 1.1 and life
        /// 1.1-0.2=0.9.
        /// </summary>
        public void RAZBost(int LVLGlobal)
        {
            bostDef = 1 + (LVLGlobal - 1) * 0.02 + (double)lClasse[Classe, 1] / 50;
            bostVie = 1 + (LVLGlobal - 1) * 0.02 + (double)lClasse[Classe, 3] / 50;
            bostAtk = 1 + (LVLGlobal - 1) * 0.02 + (double)lClasse[Classe, 0] / 50;
            bostOr = 1 + (LVLGlobal - 1) * 0.02 + (double)lClasse[Classe, 2] / 50;


        }


        /// <summary>
        /// Full stat reset: boosts, health, speed 2, bomb power 2, one bomb, and all power-ups and
        /// penalties off.
        /// </summary>
        public void InitalisationBonus(int LVLGlobal)
        {        
           
            RAZBost(LVLGlobal);

            VieReel = 23;
            AnnimationBulle = 0;
            VitessePerso = 2;
            puissance = 2;
            Acceleration = 0;
            NbrBombeMax = 1;
            Detonateur = false;
            MurPassente = false;
            FlamePassente = false;
            BombePassante = false;
            MalusBombeMise = false;
            MalusVitesse = false;
            MalusIllusion = false;
            MalusTramblement = false;
            MalusBmbeNonPosse = false;
            MalusBombeTemps = false;
            MalusInverseTouche = false;
            TempsInvinsible = 0;
            bouclier = false;
            TempsMalus = 0;
            Aquabulle = false;
            Carte = false;
            Boussole = false;
        }

        public void MouvementAnnime()
        {
            // The step is the integer part of speed over 2, so base speed 2 steps 1 frame and a
            // speed below 2 does not animate.
            animation += (int)VitessePerso / 2;
            if (animation > 31)
                animation -= 32;
        }

        /// <summary>
        /// The bool parameter animation hides the field of the same name and only gates the shield,
        /// bubble and power overlays.
        /// </summary>
        public void DrawPerso(SpriteBatch spriteBatch, int XEcran, int YEcran, int XcasePerso, int YcasePerso, bool animation)
        {
          
            if (TempsGeant == 0)
            {
                // Same blink rule as for monsters.
                if (TempsInvinsible % 4 != 1 && (TempsInvinsible % 2 != 1 || TempsInvinsible >= 120))
                {
                    if (Mort)
                    {
                        // The dead sprite column depends only on TypePerso parity, at row 256.
                        spriteBatch.Draw(perso, new Vector2(Xpos - XEcran, Ypos - YEcran - 3), new Rectangle(XcasePerso * 32 + (TypePerso % 2 + 4) * 96, 256 + YcasePerso * 32, 32, 32), Color.White);//mort
                    }
                    else
                    {
                        if (YcasePerso != 3 && Acceleration > 0)
                            AccDraw1(spriteBatch, XEcran, YEcran);

                        // Sprite priority: ice protection, then Annimal, then the normal look. For
                        // the normal look, TypePerso 13 reads column block 3*96 and row block 128.
                        if (ProtecGlace)
                            spriteBatch.Draw(perso, new Vector2(Xpos - XEcran, Ypos - YEcran - 3), new Rectangle(XcasePerso * 32 + 192, 256 + YcasePerso * 32, 32, 32), Color.White);//glagla
                        else if (Annimal)
                            spriteBatch.Draw(perso, new Vector2(Xpos - XEcran, Ypos - YEcran - 3), new Rectangle(XcasePerso * 32 + 288, 256 + YcasePerso * 32, 32, 32), Color.White);
                        else
                            spriteBatch.Draw(perso, new Vector2(Xpos - XEcran, Ypos - YEcran - 3), new Rectangle(XcasePerso * 32 + TypePerso % 10 * 96, TypePerso / 10 * 128 + YcasePerso * 32, 32, 32), Color.White);

                        if (YcasePerso == 3 && Acceleration > 0)
                            AccDraw2(spriteBatch, XEcran, YEcran);
                    }
                }
                // Still runs on blink-hidden frames, so the trail keeps sampling every call.
                UpAcc(XcasePerso, YcasePerso);

                if (animation)
                {

                    // The 50 px overlays are offset by -9,-12 to centre them on the 32 px sprite;
                    // AnimationBouclier/4 picks the frame.
                    if (bouclier)
                        spriteBatch.Draw(ImageBouclier, new Vector2(Xpos - XEcran - 9, Ypos - YEcran - 12), new Rectangle(AnimationBouclier / 4 * 50, 0, 50, 50), Color.White);

                    if (Aquabulle)
                        spriteBatch.Draw(bulles, new Vector2(Xpos - XEcran - 9, Ypos - YEcran - 12), new Rectangle(XcasePerso * 50, 0, 50, 50), Color.White);

                    if (AnnimationBulle > 0)
                    {
                        // The bubble plays one frame per draw as AnnimationBulle counts down: n=4
                        // shows frame 1, and n=1 shows frame 4.
                        spriteBatch.Draw(bulles, new Vector2(Xpos - XEcran - 9, Ypos - YEcran - 12), new Rectangle((5 - AnnimationBulle) * 50, 0, 50, 50), Color.White);
                        AnnimationBulle--;
                    }
                    if (ToucherBeni == true || AttClone == true || AttFusion == true)
                        spriteBatch.Draw(ImageToucherBeni, new Vector2(Xpos - XEcran - 9, Ypos - YEcran - 12), new Rectangle(AnimationPouvoirBeni / 4 * 50, 0, 50, 50), Color.White); //toucher beni
                }

                // The 96 px ice effect is offset by 32 px, and blinks on TempsGlace%3 once it is
                // below 120.
                if (ProtecGlace && (TempsGlace % 3 != 1 || TempsGlace >= 120))
                    spriteBatch.Draw(ImageGlace, new Vector2(Xpos - XEcran - 32, Ypos - YEcran - 35), new Rectangle(AnimationGlace / 2 * 96, 0, 96, 96), Color.White);
            }
            else
            {
                // The giant sprite uses 80x80 cells, and its offsets centre it over the 32 px
                // tile.
                spriteBatch.Draw(ImageGperso, new Vector2(Xpos - XEcran - 40 + 16, Ypos - YEcran - 15 - 40 + 16), new Rectangle(XcasePerso * 5 * 16, YcasePerso * 5 * 16, 80, 80), Color.White);

            }
        }

        /// <summary>
        /// Neither flag is read inside this class.
        /// </summary>
        public bool modeFun = false;
        public bool modeDefi = false;


    }
}
