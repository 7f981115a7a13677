/*
 * Runs the game's main loop. The constructor sizes a 320x384 window and two side-by-side
 * viewports. Initialize builds the Terrain that holds the world, players, settings and sound, then
 * opens the first Menu; LoadContent loads the HUD textures and fonts. Once a 300-tick opening has
 * played, Update resolves death, level end and pause each tick, polls the open Menu, and passes
 * the menu type and chosen row to ActionMenu, which builds the next Menu and changes Terrain
 * state; with no menu open it advances the world and both players. Draw renders each player's view
 * into its own viewport, and MenuOn, menu, menuAvent and InfoSup tie these steps together.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;


namespace BomberMaze
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Principal : Microsoft.Xna.Framework.Game
    {
        #region VARIABLE
        /// <summary>
        /// Offset added to the opening background and settled text while the screen shakes.
        /// TramblementOpening moves it in steps whose x and y each sum to zero over one shake, so
        /// it is back at (0, 0) when each shake ends.
        /// </summary>
        Vector2 DecalageOpening = new Vector2(0, 0);

        /// <summary>
        /// Game time gathered toward the next one-second FPS sample. Update subtracts a whole
        /// second when it takes a sample, so the leftover fraction carries into the next second.
        /// </summary>
        TimeSpan EcartTemps = TimeSpan.Zero;
        /// <summary>
        /// Frames counted by DrawFPS since the last sample. It only grows while DrawFPS runs, that
        /// is while the FPS display is enabled, and Update copies it to FPS and zeroes it once per
        /// second.
        /// </summary>
        int frameConteur = 0;

        /// <summary>
        /// Goal value for each success counter, indexed like terrain.global.ListeSucces.
        /// NbrSuccesTerminer counts a success as finished only when its counter equals this goal
        /// exactly. There are 60 entries, matching NBRMAXSUCCES, which bounds that loop.
        /// </summary>
        public static long[] ListeMaxSucces = new long[]{ 1 , 1000 , 1000000 , 1000000000 , 1000000000000,//5 

        1000000 , 1000000000 , 1000000000000 , 1000000000000000 , 1000000000000000000,//10

        20 , 1 , 1 , 1 , 1 , 1 , 1 , 100 , 1000 , 10000 , 100000 , 5 ,//22
        50 , 500 , 5000, 200 , 50 , 50 , 50 , 20 , 1, 100 , 50 , 1, 200 , 1000 , 5000 , 20000 , 100 , 1000 , 10000,
        100 , 500 , 1000 , 1 , 1 , 1 , 1 , 1 , 1 , 1 , 1 , 1 , 1 , 1 , 1 , 1 , 1 , 1 , 50};//60

        /// <summary>
        /// Crystal cost for each of the 22 character slots, one per NBRMAXPERSO entry.
        /// </summary>
        public static int[] ListeCoutCristaux = new int[]{  7 , //Moine
                                                            7 , //Vampire
                                                            10 , //Mech
                                                            6 , //Maître du feu
                                                            9 , //Génie das l'air
                                                            7 , //Vandal
                                                            10 , //Archer
                                                            10 , //Chevalier
                                                            12 , //Viking
                                                            7 , //Nécro
                                                            14 , //Lycan
                                                            9 , //Médecin
                                                            14 , //Prêtre
                                                            15 , //Mage
                                                            22 , //Ange
                                                            22 , //Dragon
                                                            13 , //Sorcière
                                                            10 , //MecaNoire
                                                            8 , //BomberM
                                                            16 , //Voleur
                                                            18 , //Scientifique
                                                            20 }; //Blonde



        /// <summary>
        /// One value from 0 to 4 for each of the 22 character slots.
        /// </summary>
        public static int[] ListeAffinitePerso =new int[]{ 4, //Sorcière
                                                           3, //Moine
                                                           0, //Vampire
                                                           1, //Mech
                                                           0, //Archer
                                                           2, //Maître du feu
                                                           2, //Génie dans l'air
                                                           0, //Vandal
                                                           3, //Breton
                                                           0, //Nécro
                                                           3, //Lycan
                                                           1, //Médecin
                                                           2, //Prêtre
                                                           1, //Mage
                                                           3, //Dragon
                                                           4, //Ange
                                                           0, //Chevalier
                                                           4, //MecaNoire
                                                           2, //BomberM
                                                           1, //Voleur
                                                           3, //Scientifique
                                                           3 }; //Blonde

        /// <summary>
        /// One value from 0 to 4 for each of the MONDEMAX (20) worlds.
        /// </summary>
        public static int[] ListeAffiniteMonde = new int[20] { 2, 1, 2, 2, 1, 0, 3, 3, 3, 2, 4, 2, 0, 1, 0, 1, 4, 4, 3, 1 };

        #endregion
        #region Declaration

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        #region Chargement Global
        /// <summary>
        /// Holds the world, both players, key sets, saves, global settings and the sound player;
        /// nearly every method here reads or writes game state through it.
        /// </summary>
        Terrain terrain;
        Texture2D Barre;
        Texture2D Opening;
        /// <summary>
        /// HUD bar textures loaded once in LoadContent. DrawInfo and ViePerso cut sub-rectangles
        /// out of several of them to show partial fills.
        /// </summary>
        Texture2D BarreCombo, BarreExp, BarreComboActif, BarreMalus, BarreMalusActif, BarreProgress, BarreFlammeAvec, BarreVie, EffetBarreVie, BarreAcc;
        SpriteFont PoliceInfo, PolicePetite, PoliceLvl;
        #endregion

        public const int TAILLEMATRICE = 21;
        public const int TAILLEECRAN = 10;

        public const int NBRMAXSUCCES = 60;

        /// <summary>
        /// Full combo duration in update ticks, which is ten seconds at the default 60 updates per
        /// second. DrawInfo divides TempsCombo by it to size the combo bar, so 300 remaining ticks
        /// draw 48 of its 96 pixels.
        /// </summary>
        public const int TEMPSCOMBO = 600;



        /// <summary>
        /// Number of character slots, matching the lengths of ListeCoutCristaux and
        /// ListeAffinitePerso.
        /// </summary>
        public const int NBRMAXPERSO = 22;
        /// <summary>
        /// Highest world number. AffOption uses it to cap the displayed world records at 20.
        /// </summary>
        public const int MONDEMAX = 20;


        /// <summary>
        /// Update tick counter that wraps from 599 back to 0. IconeTempUpdate runs on the ticks
        /// whose value ends in 3 (3, 13, 23, ...).
        /// </summary>
        int TempoUpdate = 0;


        /// <summary>
        /// The menu currently shown. Update sets it to null when a choice is handed to ActionMenu,
        /// unless that choice asked for an info screen, so code that reads it must first check
        /// MenuOn, as Draw does.
        /// </summary>
        Menu menu;
        /// <summary>
        /// Instance used for LigneTexte lookups. The text tables it reads are static and are filled
        /// in Initialize.
        /// </summary>
        DataTexte dataTexte;
        Random rnd;
        #region MultiJ
        /// <summary>
        /// Player 1's view, at x 0, 320 wide and 384 tall.
        /// </summary>
        Viewport viewport1;
        /// <summary>
        /// Player 2's view, the same size and offset 322 pixels to the right. It is drawn only in
        /// two-player play or on player 2's own selection screens.
        /// </summary>
        Viewport viewport2;
        #endregion
        /// <summary>
        /// Version text drawn in the lower-left corner of menu 3.
        /// </summary>
        public const string VersionJeu = "1.0.0";
        /// <summary>
        /// Index of the key being redefined on a type 17 menu. GestionKeys moves it to the next key
        /// after each captured key, stopping at 8.
        /// </summary>
        int NbrDefinirTouche;


        /// <summary>
        /// Key set being redefined: 0, 1 or 2 selects terrain.touche0, touche1 or touche2 in
        /// GestionKeys.
        /// </summary>
        int joueurDefinirTouche;
        /// <summary>
        /// Menu type to return to from shared screens such as the info, success, key and pause-info
        /// screens. Cases 5 and 32 also use the values 5 and 32 to tell player 2's turn from player
        /// 1's.
        /// </summary>
        int menuAvent = 0;
        /// <summary>
        /// Row opened on the type 28 info screen. Case 28 restores the cursor to selectionAvent + 1
        /// when the player comes back.
        /// </summary>
        int selectionAvent = 0;
        /// <summary>
        /// Menu the options hub (type 14) returns to: 2 when opened from the in-game menu, 3 when
        /// opened from menu 3. Case 35 also uses it to choose menu or game music.
        /// </summary>
        int menuAventOption = 0;
        /// <summary>
        /// MenuOn true means a menu owns input and the world is frozen. InfoSup copies the menu's
        /// InfoSup flag at selection time; it sends a character or class row to the type 28 info
        /// screen instead of choosing it.
        /// </summary>
        bool MenuOn, InfoSup;
        #region Animation
        /// <summary>
        /// Frames counted in the last full second, shown by DrawFPS.
        /// </summary>
        int FPS = 0;
        /// <summary>
        /// Player (1 or 2) whose selection screen the info screen returns to; case 28 gives it to
        /// the rebuilt menu's joueur.
        /// </summary>
        int JoueurInfo = 1;
        /// <summary>
        /// Opening progress in draw calls. Draw advances it until it reaches 300, and Update runs
        /// no game or menu logic before then.
        /// </summary>
        int tempsOpening = 0;
        /// <summary>
        /// Frame of the life-bar sweep effect, cycling from 0 to 149 in ViePerso.
        /// </summary>
        int AnimationVie = 0;
        /// <summary>
        /// Opening textures, loaded by ChargementOpening once tempsOpening reaches 2.
        /// </summary>
        Texture2D OpeningFond, OpeningRalmerelX1, OpeningRalmerelX15, OpeningRalmerelX2, OpeningRalmerelX3,
                  OpeningRalmerelX4, OpeningProducX1, OpeningProducX15, OpeningProducX2, OpeningProducX3,
                  OpeningProducX4, OpeningPresenteX1, OpeningPresenteX15, OpeningPresenteX2, OpeningPresenteX3,
                  OpeningPresenteX4, OpeningTitreX1, OpeningTitreX15, OpeningTitreX2, OpeningTitreX3,
                  OpeningTitreX4;

        #endregion
        public const int MAXCLASSES = 31;

        #endregion
        #region Methode
        /// <summary>
        /// Sets the back buffer to 320x384, one player's view. ChangerAff later widens it to 642
        /// for two players, which is viewport2's X of 322 plus its 320-pixel width.
        /// </summary>
        public Principal()
            : base()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferHeight = 384;
            graphics.PreferredBackBufferWidth = 320;

            viewport1.Height = 384;
            viewport1.Width = 320;
            // viewport2 copies viewport1's size and then moves 322 pixels right, which leaves a
            // 2-pixel black gap between the two views.
            viewport2 = viewport1;
            viewport2.X = 322;
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            NbrDefinirTouche = 0;
            MenuOn = true;
            DecalageOpening = new Vector2(0, 0);
            rnd = new Random();
            
            // Builds a background game for the first menu in a world picked by rnd.Next(17), so a
            // value from 0 to 16. modFun is set only around NouvellePartie and cleared afterwards,
            // so a game the player starts later begins in normal mode unless a menu sets it.
            terrain = new Terrain(Content);
            terrain.modFun = true;
            terrain.Monde = rnd.Next(17);
            terrain.NouvellePartie();
            terrain.StopMuz();
            terrain.GestionMusique(MenuOn);
            joueurDefinirTouche = 0;
            terrain.modFun = false;
            // ChangerAff needs terrain to exist, because it reads Mode2Gamer and FullScreenOn from
            // it, including the saved full-screen choice.
            ChangerAff();
            // The first menu shown is type 31. ActionMenu case 31 stores the chosen language and
            // then opens menu 3.
            menu = new Menu(31);
            menu.Chargement(Content);



            // Pushes the saved music and effect volumes into the sound player before the first
            // menu plays any sound.
            terrain.muz.VolumeMusique(terrain.global.VolumeMusique);
            terrain.muz.VolumeSon(terrain.global.VolumeSon);

            // Both language tables are loaded up front, so a later change to Global.Langue needs
            // no reload.
            dataTexte = new DataTexte();
            DataTexte.Datas = new System.Collections.Generic.List<TexteJeu>();
            DataTexte.GetTexte("FR");
            DataTexte.GetTexte("EN");
            base.Initialize();
        }


        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // Only the opening background and the HUD assets load here. The other opening textures
            // are loaded later by ChargementOpening.
            OpeningFond = Content.Load<Texture2D>("Open/Fond");
            Opening = Content.Load<Texture2D>("Global/PelvatraProduction");
            Barre = Content.Load<Texture2D>("Global/Barre");
            BarreComboActif = Content.Load<Texture2D>("Global/BarreComboActif");
            BarreCombo = Content.Load<Texture2D>("Global/BarreCombo");
            BarreMalusActif = Content.Load<Texture2D>("Global/BarreMalusActif");
            BarreMalus = Content.Load<Texture2D>("Global/BarreMalus");
            PoliceInfo = Content.Load<SpriteFont>("Global/Info");
            BarreExp = Content.Load<Texture2D>("Global/BarreExp");
            PolicePetite = Content.Load<SpriteFont>("Global/PetitePolice");
            BarreProgress = Content.Load<Texture2D>("Global/BarreProgress");
            BarreFlammeAvec = Content.Load<Texture2D>("Global/BarreFlammeAvec");
            BarreVie = Content.Load<Texture2D>("Global/BarreVie");
            EffetBarreVie = Content.Load<Texture2D>("Global/EffetBarreVie");
            BarreAcc = Content.Load<Texture2D>("Global/BarreAcc");
            PoliceLvl = Content.Load<SpriteFont>("Global/Lvl");

        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        #region Classe pour Nom & Best Score

        /// <summary>
        /// Counts the successes whose counter in terrain.global.ListeSucces equals its goal in
        /// ListeMaxSucces. Cases 5, 15 and 32 store the result minus one in menu.Information[0, 1],
        /// so 5 finished successes give 4 and none gives -1.
        /// </summary>
        int NbrSuccesTerminer()
        {
            int x = 0;
            for (int i = 0; i < Principal.NBRMAXSUCCES; i++)
                if (terrain.global.ListeSucces[i] == Principal.ListeMaxSucces[i])
                    x++;
            return x;
        }

        /// <summary>
        /// Fills the save and load menus with one column per save slot 0 to 5, taken from
        /// terrain.sauvegarde1 and sauvegarde2. The rows of menu.Information hold: 0 world, 1
        /// level, 2 player count, 3 score, 4 player 1 character, 5 player 2 character, 6 mode, 7
        /// play time, 8 difficulty.
        /// </summary>
        void AffMondeLoadSave()
        {
            #region Affichage en Load Save
            for (int i = 0; i < 6; i++)
            {
                if (terrain.sauvegarde1[i] == null)
                {
                    // An empty slot shows text line (0, 5) with default values. Row 8 is not
                    // written for an empty slot.
                    menu.Texte[i] = dataTexte.LigneTexte(0, 5, 0, "", 0);
                    menu.Information[0, i] = 1;//Monde
                    menu.Information[1, i] = 1;//lvl
                    menu.Information[2, i] = 0;//nbr joueur
                    menu.Information[3, i] = 1;//score
                    menu.Information[4, i] = 0;  //classe
                    menu.Information[5, i] = 0;
                    menu.Information[6, i] = 0;
                    menu.Information[7, i] = 0;
                }
                else//0 monde/1 LVL/2 nbr joueur/3 score/4 classe
                {
                    menu.Texte[i] = terrain.sauvegarde1[i].Name;
                    menu.Information[0, i] = terrain.sauvegarde1[i].monde;
                    menu.Information[1, i] = terrain.sauvegarde1[i].lvl;
                    // Player 2's character is read from sauvegarde2 only for two-player saves.
                    if (terrain.sauvegarde1[i].mode2Gamer)
                    {
                        menu.Information[2, i] = 2;
                        menu.Information[5, i] = terrain.sauvegarde2[i].TypePerso;
                    }
                    else
                        menu.Information[2, i] = 1;
                    menu.Information[3, i] = terrain.sauvegarde1[i].score;
                    menu.Information[4, i] = terrain.sauvegarde1[i].TypePerso;
                    // Row 6 encodes the mode: 0 normal, 1 fun, 2 challenge. The challenge flag is
                    // tested after the fun flag, so it wins when both are set.
                    if (terrain.sauvegarde1[i].modeFun)
                        menu.Information[6, i] = 1;
                    else
                        menu.Information[6, i] = 0;
                    if (terrain.sauvegarde1[i].modeDefi)
                        menu.Information[6, i] = 2;

                    menu.Information[7, i] = terrain.sauvegarde1[i].TempsDeJeu;
                    menu.Information[8, i] = terrain.sauvegarde1[i].Difficultes;
                    // Challenge saves show difficulty 2 whatever their stored Difficultes.
                    if (terrain.sauvegarde1[i].modeDefi)
                        menu.Information[8, i] = 2;
                }
            }
            #endregion
        }

        /// <summary>
        /// Writes each option's current value into menu.Texte for one options screen. Type 1 is
        /// display (menu 33), 2 sound (menu 35), 3 cinematics (menu 37) and 4 profile statistics
        /// (menu 38). On/off settings use text line (0, 23) when true and (0, 24) when false.
        /// Callers build the menu first, because this writes into that menu's Texte.
        /// </summary>
        void AffOption(int Type)
        {
            switch (Type)
            {
                case 1:
                    // The display screen's first row holds line (0, 0) rather than an on/off
                    // value; case 33 maps selection 1 to the language switch.
                    menu.Texte[0] = dataTexte.LigneTexte(0, 0, 0, "", 0);

                    if (terrain.FullScreenOn)
                        menu.Texte[1] = dataTexte.LigneTexte(0, 23, 0, "", 0);
                    else
                        menu.Texte[1] = dataTexte.LigneTexte(0, 24, 0, "", 0);

                    if (terrain.global.AFFAnimation)
                        menu.Texte[2] = dataTexte.LigneTexte(0, 23, 0, "", 0);
                    else
                        menu.Texte[2] = dataTexte.LigneTexte(0, 24, 0, "", 0);
                    if (terrain.global.AFFsucces)
                        menu.Texte[3] = dataTexte.LigneTexte(0, 23, 0, "", 0);
                    else
                        menu.Texte[3] = dataTexte.LigneTexte(0, 24, 0, "", 0);
                    if (terrain.global.AFFLvlMonde)
                        menu.Texte[4] = dataTexte.LigneTexte(0, 23, 0, "", 0);
                    else
                        menu.Texte[4] = dataTexte.LigneTexte(0, 24, 0, "", 0);
                    if (terrain.global.AFFPouvoir)
                        menu.Texte[5] = dataTexte.LigneTexte(0, 23, 0, "", 0);
                    else
                        menu.Texte[5] = dataTexte.LigneTexte(0, 24, 0, "", 0);
                    if (terrain.global.AFFBonus)
                        menu.Texte[6] = dataTexte.LigneTexte(0, 23, 0, "", 0);
                    else
                        menu.Texte[6] = dataTexte.LigneTexte(0, 24, 0, "", 0);
                    if (terrain.AffichageFPS)
                        menu.Texte[7] = dataTexte.LigneTexte(0, 23, 0, "", 0);
                    else
                        menu.Texte[7] = dataTexte.LigneTexte(0, 24, 0, "", 0);
                    break;

                case 2:
                    if (terrain.MusiqueOn)
                        menu.Texte[0] = dataTexte.LigneTexte(0, 23, 0, "", 0);
                    else
                        menu.Texte[0] = dataTexte.LigneTexte(0, 24, 0, "", 0);
                    if (terrain.SonOn)
                        menu.Texte[1] = dataTexte.LigneTexte(0, 23, 0, "", 0);
                    else
                        menu.Texte[1] = dataTexte.LigneTexte(0, 24, 0, "", 0);
                    break;

                case 3:
                    if (terrain.global.CinIntro)
                        menu.Texte[0] = dataTexte.LigneTexte(0, 23, 0, "", 0);
                    else
                        menu.Texte[0] = dataTexte.LigneTexte(0, 24, 0, "", 0);
                    if (terrain.global.CinOpen)
                        menu.Texte[1] = dataTexte.LigneTexte(0, 23, 0, "", 0);
                    else
                        menu.Texte[1] = dataTexte.LigneTexte(0, 24, 0, "", 0);
                    if (terrain.global.CinMonde)
                        menu.Texte[2] = dataTexte.LigneTexte(0, 23, 0, "", 0);
                    else
                        menu.Texte[2] = dataTexte.LigneTexte(0, 24, 0, "", 0);
                    if (terrain.global.CinFin)
                        menu.Texte[3] = dataTexte.LigneTexte(0, 23, 0, "", 0);
                    else
                        menu.Texte[3] = dataTexte.LigneTexte(0, 24, 0, "", 0);
                    break;

                case 4:

                    menu.Texte[0] = terrain.global.LVL.ToString();
                    menu.Texte[1] = terrain.global.EXP.ToString();
                    menu.Texte[2] = terrain.ExpToUp().ToString();
                    // World records above MONDEMAX are shown as "20": a stored 21 prints as 20,
                    // while 20 and below print as stored.
                    if (terrain.global.MondeMax < MONDEMAX + 1)
                        menu.Texte[3] = terrain.global.MondeMax.ToString();
                    else
                        menu.Texte[3] = "20";
                    if (terrain.global.MondeMaxMulti < MONDEMAX + 1)
                        menu.Texte[4] = terrain.global.MondeMaxMulti.ToString();
                    else
                        menu.Texte[4] = "20";
                    menu.Texte[5] = terrain.global.PC.ToString();

                    break;
            }
        }

        /// <summary>
        /// Resets profile progress: classes, experience, level, success counters, world records, PC
        /// and score. Display, sound and cinematic settings and the save slots are left unchanged.
        /// Case 39 runs it only for selection 1, and the SaveGlobal at the start of the next
        /// ActionMenu call writes the result.
        /// </summary>
        void SupprProfil()
        {
            // The new arrays hold 100 zeroed entries, more than NBRMAXSUCCES, so every success
            // counter restarts at 0.
            terrain.global.Classe = new int[100];
            terrain.global.EXP = 0;
            terrain.global.ListeSucces = new long[100];
            terrain.global.LVL = 1;
            terrain.global.MondeMax = 0;
            terrain.global.MondeMaxMulti = 0;
            terrain.global.PC = 0;
            terrain.global.Score = 0;
        }

        #endregion

        #region Methode pour Menu & animation
        /// <summary>
        /// Resizes the back buffer for one or two players and re-applies full screen. Full screen
        /// is turned off and applied first, then the width is set and applied, then full screen is
        /// restored when terrain.FullScreenOn is set. Callers run it after every change to
        /// Mode2Gamer or FullScreenOn.
        /// </summary>
        void ChangerAff()
        {
            graphics.IsFullScreen = false;
            graphics.ApplyChanges();
            if (terrain.Mode2Gamer)
            {
                graphics.PreferredBackBufferWidth = 642;
                graphics.ApplyChanges();
            }
            else
            {
                graphics.PreferredBackBufferWidth = 320;
                graphics.ApplyChanges();
            }
            if (terrain.FullScreenOn)
            {
                graphics.IsFullScreen = true;
                graphics.ApplyChanges();
            }
        }

        /// <summary>
        /// Replaces menu.Texte with eight key names in this order: up, down, left, right, bomb,
        /// DETO, POUV, pause. They are read from key set 0, 1 or 2; any other number shows a fresh
        /// Touche(0). Every caller runs it after menu.Chargement, because it swaps in a new array.
        /// </summary>
        void ToucheEnMenu(int joueur)
        {
            Touche touche = new Touche(0);
            if (joueur == 0) touche = terrain.touche0;
            else if (joueur == 1) touche = terrain.touche1;
            else if (joueur == 2) touche = terrain.touche2;

            menu.Texte = new string[]{touche.toucheHAUT.ToString(),
                                      touche.toucheBAS.ToString(),
                                      touche.toucheGAUCHE.ToString(),
                                      touche.toucheDROITE.ToString(),
                                      touche.toucheBOMBE.ToString(),
                                      touche.toucheDETO.ToString(),
                                      touche.touchePOUV.ToString(),
                                      touche.touchePAUSE.ToString()};
        }
        #region Optionchanger
        /// <summary>
        /// Flips Global.Langue between 1 and 2 and saves at once; any value other than 1 becomes 1.
        /// </summary>
        void OptionChangerLangue()
        {
            if (Global.Langue == 1)
                Global.Langue = 2;
            else
                Global.Langue = 1;
            terrain.SaveGlobal();
        }
        #endregion

        /// <summary>
        /// Acts on a finished menu: type is the menu that was open, selection is the chosen row
        /// counted from 1, and most cases treat -1 as going back. Most branches set MenuOn, build
        /// the next Menu and load it. A branch that leaves MenuOn false hands control back to the
        /// game, because Update cleared MenuOn before calling here. menuAvent and menuAventOption
        /// let shared screens return to the menu they came from.
        /// </summary>
        void ActionMenu(int type, int selection)
        {
            // Every menu choice runs success check 4 for player 1 and saves global settings, so a
            // value toggled during the previous call is written here.
            terrain.SuccesVerification(4, terrain.perso1);
            terrain.SaveGlobal();
            // When the chosen row asked for an info screen, Update kept the menu instead of
            // nulling it; it is reloaded and shown again before cases 5, 18 and 19 replace it with
            // the type 28 info screen.
            if (InfoSup)
            {
                if (menu != null)
                {
                    MenuOn = true;
                    menu.Chargement(Content);
                }
            }



            switch (type)
            {
                // Menu 1, between levels. Selection 1 or back calls terrain.Gagner and leaves
                // MenuOn false, so play goes on. Selection 2 opens the save menu, and 3 quits to
                // menu 3, leaving two-player mode.
                case 1://Menu Jouer

                    switch (selection)
                    {
                        case -1:
                        case 1:
                            terrain.Gagner();
                            break;
                        case 2:
                            MenuOn = true;
                            menu = new Menu(7);
                            AffMondeLoadSave();
                            menu.Chargement(Content);
                            break;
                        case 3:
                            if (terrain.Mode2Gamer)
                            {
                                terrain.Mode2Gamer = false;
                                ChangerAff();
                            }
                            MenuOn = true;
                            menu = new Menu(3);
                            terrain.StopMuz();
                            terrain.GestionMusique(MenuOn);
                            menu.Chargement(Content);
                            break;
                    }
                    break;
                case 2://Menu en cour de jeux
                    // Pause is cleared before the choice is read, so any selection without its own
                    // case, such as 1, resumes play. The success list and pause-info branches set
                    // Pause back to true.
                    terrain.Pause = false;
                    switch (selection)
                    {
                        case 2:
                            MenuOn = true;
                            menu = new Menu(21);
                            menu.ListeScuces = terrain.global.ListeSucces;
                            menu.Chargement(Content);
                            terrain.Pause = true;
                            // menuAvent 2 lets case 21 bring the success list back to the in-game
                            // menu.
                            menuAvent = 2;
                            break;
                        // Pause info menu 26 in two-player mode, which has an extra entry for both
                        // players; menu 25 otherwise.
                        case 3:
                            if (terrain.Mode2Gamer)
                            {
                                MenuOn = true;
                                menu = new Menu(26);
                            }
                            else
                            {
                                MenuOn = true;
                                menu = new Menu(25);
                            }
                            menu.Chargement(Content);
                            terrain.Pause = true;
                            break;
                        case 4:
                            MenuOn = true;
                            // Options opened in game return to menu 2 through menuAventOption.
                            menuAventOption = 2;
                            menu = new Menu(14);
                            menu.Chargement(Content);

                            break;
                        case 5:
                            // Quitting leaves two-player mode and resizes the window before menu 3
                            // opens with menu music.
                            if (terrain.Mode2Gamer)
                            {
                                terrain.Mode2Gamer = false;
                                ChangerAff();
                            }
                            MenuOn = true;
                            menu = new Menu(3);
                            terrain.StopMuz();
                            terrain.GestionMusique(MenuOn);
                            menu.Chargement(Content);
                            break;
                    }
                    break;
                // Each entry opens its screen; entry 7 and back exit the game.
                case 3://Menu principal
                    switch (selection)
                    {
                        case 1://jouer
                            MenuOn = true;
                            menu = new Menu(9);
                            // Name entry starts prefilled; while menu 9 is open, Update overwrites
                            // Texte[0] with the typed name each tick.
                            menu.Texte[0] = "BomberMan";
                            menu.Chargement(Content);
                            break;
                        case 2://charger
                            MenuOn = true;
                            menu = new Menu(6);
                            AffMondeLoadSave();
                            menu.Chargement(Content);
                            break;
                        case 3://Best score
                            MenuOn = true;
                            menu = new Menu(4);
                            menu.Chargement(Content);
                            // BestScore is given after Chargement, so the loaded menu gets the
                            // current score table.
                            menu.BestScore = terrain.bestScore;
                            break;
                        case 4://Option
                            MenuOn = true;
                            menuAventOption = 3;
                            menu = new Menu(14);
                            menu.Chargement(Content);
                            break;
                        case 5://Succes
                            MenuOn = true;
                            menu = new Menu(21);
                            menu.ListeScuces = terrain.global.ListeSucces;
                            menu.Chargement(Content);
                            // menuAvent 3 lets case 21 return from the success list to menu 3.
                            menuAvent = 3;
                            break;
                        case 6://Mondes
                            MenuOn = true;
                            menu = new Menu(20);
                            menu.Chargement(Content);
                            break;
                        case -1:
                        case 7://Exit
                            this.Exit();
                            break;
                    }
                    break;
                // The score table always returns to menu 3 and drops two-player mode.
                case 4://La meilleur Table des scores
                    MenuOn = true;
                    menu = new Menu(3);
                    menu.Chargement(Content);
                    if (terrain.Mode2Gamer)
                    {
                        terrain.Mode2Gamer = false;
                        ChangerAff();
                    }
                    break;
                // Character choice, followed by class choice on menu 32. Player 1's pick is stored
                // unless menuAvent is 5. In two-player mode the menu is swapped for player 2's
                // menu 5 and menuAvent becomes 5, so the next call stores player 2's pick.
                case 5://Selection du personnage
                    MenuOn = true;
                    menu = new Menu(32);
                    menu.Information[0, 1] = NbrSuccesTerminer() - 1;
                    menu.joueur = 1;
                    if (!InfoSup)
                    {
                        if (menuAvent != 5 && selection != -1)
                        {//Joueur 1
                            // Rows count from 1, so row 1 stores character 0.
                            terrain.perso1.TypePerso = selection - 1;
                            if (terrain.Mode2Gamer)
                            {
                                menuAvent = 5;
                                menu = new Menu(5);
                                menu.Information[0, 1] = terrain.global.MondeMax;
                                menu.joueur = 2;
                                JoueurInfo = 2;
                            }
                        }
                        else if (selection != -1)
                        {//Joueur 2
                            terrain.perso2.TypePerso = selection - 1;
                            menu.Nombre = 1;
                        }

                        if (selection == -1)
                        {
                            // Back on player 2's turn returns to player 1's menu 5. Back on player
                            // 1's turn leaves two-player mode and returns to menu 12, or to menu
                            // 10 when it also ends challenge mode.
                            if (menuAvent == 5)
                            {
                                menuAvent = 3;
                                menu = new Menu(5);
                                menu.Information[0, 1] = terrain.global.MondeMax;
                                menu.joueur = 1;
                            }
                            else
                            {
                                if (terrain.Mode2Gamer)
                                {
                                    terrain.Mode2Gamer = false;
                                    ChangerAff();
                                }
                                menu = new Menu(12);
                                if (terrain.modeDefi)
                                {
                                    terrain.modeDefi = false;
                                    menu = new Menu(10);
                                }
                            }
                        }
                        else
                        {
                            // Information[0, 0] and [1, 0] carry both players' characters to the
                            // class menu; -1 marks that there is no second player.
                            menu.Information[0, 0] = terrain.perso1.TypePerso;
                            if (terrain.Mode2Gamer)
                                menu.Information[1, 0] = terrain.perso2.TypePerso;
                            else
                                menu.Information[1, 0] = -1;
                        }
                    }
                    else
                    {
                        // menuAvent is 5 only on player 2's screen.
                        JoueurInfo = menuAvent == 5 ? 2 : 1;
                        // menuAvent 5 makes case 28 rebuild menu 5 on return. Case 28 then sets it
                        // to 12 on player 1's screen, so the next pick is stored for player 1.
                        menuAvent = 5;
                        menu = new Menu(28);
                        menu.joueur = 1;
                        // The info screen shows option selection - 1, and selectionAvent keeps it
                        // so the cursor comes back to the same row.
                        menu.Nombre = selection - 1;
                        selectionAvent = menu.Nombre;
                    }

                    menu.Chargement(Content);
                    // Texte[0] is cleared after Chargement, on every path through this case.
                    menu.Texte[0] = "";

                    break;
                // Load. World and level are reset first. Back returns to menu 3, an empty slot
                // starts a new game at name entry, and a filled slot loads both players and leaves
                // MenuOn false, so play resumes at once.
                case 6://chargement de la partie
                    terrain.Monde = 0;
                    terrain.Lvl = 0;
                    if (selection == -1)
                    {
                        MenuOn = true;
                        menu = new Menu(3);
                        menu.Chargement(Content);
                    }
                    else if (terrain.sauvegarde1[selection - 1] == null)
                    {
                        MenuOn = true;
                        menu = new Menu(9);
                        menu.Texte[0] = "BomberMan";
                        menu.Chargement(Content);
                    }
                    else
                    {
                        // The slot is selection - 1, so rows 1 to 6 map to slots 0 to 5, in the
                        // same order as AffMondeLoadSave. Player 1's and player 2's data are
                        // loaded by separate calls.
                        terrain.LoadSauver(selection - 1, 1);
                        terrain.LoadSauver(selection - 1, 2);
                        // ChangerAff runs after the load so the window width matches the state the
                        // save restored.
                        ChangerAff();
                        terrain.StopMuz();
                        terrain.GestionMusique(false);
                    }
                    break;
                // Save. Back returns to menu 1. A slot choice calls Gagner, restarts game music
                // (stopping it first when Lvl is 1) and writes both players to slot selection - 1,
                // then returns to play.
                case 7://Sauvegarder la partie
                    if (selection == -1)
                    {
                        MenuOn = true;
                        menu = new Menu(1);
                        menu.Chargement(Content);
                    }
                    else
                    {
                        terrain.Gagner();
                        if (terrain.Lvl == 1)
                            terrain.StopMuz();
                        terrain.GestionMusique(false);
                        terrain.Sauver(selection - 1, 1);
                        terrain.Sauver(selection - 1, 2);
                    }
                    break;
                // Player 1's key list: the chosen row becomes the key to redefine on menu 17, and
                // back goes to menu 30. menuAvent 8 makes case 17 show player 1's keys afterwards.
                case 8://Definir touche J1
                    MenuOn = true;
                    menu = new Menu(17);
                    NbrDefinirTouche = selection;
                    if (selection == -1)
                    {
                        menu = new Menu(30);
                    }
                    menu.Chargement(Content);
                    menuAvent = 8;
                    break;
                // Name entry: back returns to menu 3 with Nombre set to 1, and confirming goes on
                // to difficulty choice (menu 22).
                case 9://Affiche du personnage
                    if (selection == -1)
                    {
                        MenuOn = true;
                        menu = new Menu(3);
                        menu.Chargement(Content);
                        menu.Nombre = 1;
                    }
                    else
                    {
                        MenuOn = true;
                        menu = new Menu(22);
                        menu.Chargement(Content);
                    }
                    break;
                // Game mode. Choice 1 (normal) goes to player count (menu 12). Choice 2 (fun) goes
                // to world choice (menu 11) with save columns and MondeMax. Choice 3 (challenge)
                // forces two players and goes straight to character choice (menu 5). Back goes to
                // menu 22.
                case 10://Nouvelle partie
                    if (selection == -1)
                    {
                        MenuOn = true;
                        menu = new Menu(22);
                        menu.Chargement(Content);
                    }
                    switch (selection)
                    {
                        case 1
                        :
                            MenuOn = true;
                            menu = new Menu(12);
                            terrain.modFun = false;
                            menu.Chargement(Content);
                            break;
                        case 2:
                            MenuOn = true;
                            menu = new Menu(11);
                            AffMondeLoadSave();
                            terrain.modFun = true;
                            menu.Information[0, 1] = terrain.global.MondeMax;
                            menu.Chargement(Content);
                            break;
                        case 3:
                            MenuOn = true;
                            menu = new Menu(5);
                            terrain.modeDefi = true;
                            // Challenge mode is always two-player here, so the window is widened
                            // before the character menu opens.
                            terrain.Mode2Gamer = true;
                            menu.Information[0, 1] = terrain.global.MondeMax;
                            ChangerAff();
                            menu.joueur = 1;
                            JoueurInfo = 1;
                            menu.Chargement(Content);
                            break;
                    }
                    break;
                // terrain.Monde was already set while menu 11 was open, because Update copies the
                // highlighted row into it each tick, so this case only moves on to menu 12 or back
                // to menu 10.
                case 11://Selection du monde

                    if (selection == -1)
                    {
                        MenuOn = true;
                        menu = new Menu(10);
                        menu.Chargement(Content);
                    }
                    else
                    {
                        MenuOn = true;
                        menu = new Menu(12);
                        menu.Chargement(Content);
                    }
                    break;
                // Player count. Choice 1 is single, choice 2 two-player; the window is resized and
                // player 1's character menu (5) follows, with menuAvent 12 marking player 1's turn
                // for case 5. Back returns to menu 11 in fun mode, otherwise to menu 10.
                case 12://Choix du MultiJ

                    MenuOn = true;
                    menu = new Menu(5);
                    menuAvent = 12;
                    menu.Information[0, 1] = terrain.global.MondeMax;
                    if (selection == -1)
                    {
                        if (terrain.modFun)
                        {
                            menu = new Menu(11);
                            menu.Information[0, 1] = terrain.global.MondeMax;
                        }
                        else
                            menu = new Menu(10);

                    }
                    else
                    {
                        switch (selection)
                        {
                            case 1:
                                terrain.Mode2Gamer = false;
                                break;
                            case 2:
                                terrain.Mode2Gamer = true;
                                break;
                        }
                        ChangerAff();

                    }
                    // Chargement runs after the back branch may have replaced the menu, so joueur
                    // and JoueurInfo apply to whichever menu is shown.
                    menu.Chargement(Content);
                    menu.joueur = 1;
                    JoueurInfo = 1;

                    break;
                // Same as case 8 for player 2's key list; back goes to menu 30, and menuAvent 13
                // makes case 17 show player 2's keys.
                case 13://Definir touche J2
                    MenuOn = true;
                    menu = new Menu(17);
                    NbrDefinirTouche = selection;
                    if (selection == -1)
                    {
                        menu = new Menu(30);
                    }
                    menu.Chargement(Content);
                    menuAvent = 13;
                    break;
                // Options hub. 1 opens display (33), 2 keys (34), 3 sound (35), 4 profile (36), 5
                // cinematics (37). AffOption fills the screens that show current values, and
                // settings are saved on every pass.
                case 14://Options principal
                    MenuOn = true;
                    switch (selection)
                    {
                        case 1:
                            menu = new Menu(33);
                            AffOption(1);
                            break;
                        case 2:
                            menu = new Menu(34);
                            break;
                        case 3:
                            menu = new Menu(35);
                            AffOption(2);
                            break;
                        case 4:
                            menu = new Menu(36);
                            break;
                        case 5:
                            menu = new Menu(37);
                            AffOption(3);
                            break;
                    }
                    // Row 6 or back returns to menuAventOption: menu 2 in game, or menu 3.
                    if (selection == -1 || selection == 6)
                    {
                        menu = new Menu(menuAventOption);

                    }


                    menu.Chargement(Content);
                    terrain.SaveGlobal();
                    break;
                // Last step before play: back returns to player 1's class choice, and any other
                // choice starts the game with NouvellePartie.
                case 15://Recommencer partie Game over
                    if (selection == -1)
                    {
                        MenuOn = true;
                        menuAvent = 5;
                        menu = new Menu(32);
                        menu.joueur = 1;
                        JoueurInfo = 1;
                        // The class menu gets the finished success count minus one, as in cases 5
                        // and 32.
                        menu.Information[0, 1] = NbrSuccesTerminer() - 1;
                        menu.Chargement(Content);
                    }
                    else
                    {
                        terrain.NouvellePartie();
                    }
                    break;
                // After a world ends, choice 1 continues to menu 1. Any other choice opens the
                // character change menu 18 with MondeMax in Nombre and the cursor on player 2's
                // current character.
                case 16://Selection du monde
                    MenuOn = true;
                    if (selection == 1)
                        menu = new Menu(1);
                    else
                    {
                        menu = new Menu(18);
                        menu.Nombre = terrain.global.MondeMax;
                        menu.selection = terrain.perso2.TypePerso + 1;
                    }
                    menu.Chargement(Content);
                    break;
                // Runs after GestionKeys captured a key. It reopens the key list named by
                // menuAvent (29, 8 or 13), shows that key set, and puts the cursor on the next key
                // to set.
                case 17:
                    MenuOn = true;
                    menu = new Menu(menuAvent);
                    menu.Chargement(Content);
                    if (menuAvent == 29)
                        ToucheEnMenu(0);
                    else if (menuAvent == 8)
                        ToucheEnMenu(1);
                    else if (menuAvent == 13)
                        ToucheEnMenu(2);

                    menu.selection = NbrDefinirTouche;
                    break;
                // Player 1 changing character. Picking the current character keeps it, and back
                // returns to menu 16. A new character costs 10 SuperPouvoir and is allowed only
                // while selection - 2 is at most MondeMax; otherwise menu 18 reopens on the same
                // row. With MondeMax 3, rows up to 5 (characters 0 to 4) can be bought.
                case 18:
                    MenuOn = true;

#region perso1
                    if (!InfoSup)
                    {
                        if (terrain.perso1.TypePerso == selection - 1)
                        {
                            // In two-player mode, player 2 chooses next on menu 19.
                            if (terrain.Mode2Gamer)
                            {
                                menu = new Menu(19);
                                menu.Nombre = terrain.global.MondeMax;
                                menu.Chargement(Content);
                            }
                            else
                            {
                                menu = new Menu(16);
                                terrain.perso1.TypePerso = selection - 1;
                                menu.Chargement(Content);
                            }
                        }

                        else if (selection == -1)
                        {
                            menu = new Menu(16);
                            menu.Chargement(Content);
                            menu.selection = 1;
                        }
                        else if (terrain.perso1.SuperPouvoir < 10 || selection - 2 > terrain.global.MondeMax)
                        {
                            // Refused: menu 18 reopens with the cursor kept on the row that was
                            // tried.
                            menu = new Menu(18);
                            menu.Nombre = terrain.global.MondeMax;
                            menu.Chargement(Content);
                            menu.selection = selection;
                        }
                        else
                        {
                            // The cost is taken before the type changes. In two-player mode menu
                            // 19 then opens with the cursor on player 2's character.
                            terrain.perso1.SuperPouvoir -= 10;
                            if (terrain.Mode2Gamer)
                            {
                                terrain.perso1.TypePerso = selection - 1;
                                menu = new Menu(19);
                                menu.Nombre = terrain.global.MondeMax;
                                menu.Chargement(Content);
                                menu.selection = terrain.perso2.TypePerso + 1;
                            }
                            else
                            {
                                menu = new Menu(16);
                                terrain.perso1.TypePerso = selection - 1;
                                menu.Chargement(Content);
                            }

                        }
                    }
                    else
                    {
                        // With InfoSup set, the row opens the info screen instead, and menuAvent
                        // 18 brings it back here.
                        menuAvent = 18;
                        menu = new Menu(28);
                        menu.Nombre = selection - 1;
                        selectionAvent = menu.Nombre;
                        menu.Chargement(Content);
                    }
                    break;
#endregion
                // Player 2's version of case 18. Back returns to player 1's menu 18, and a
                // finished choice goes to menu 16 with its first row selected.
                case 19:
                    MenuOn = true;
#region perso2
                    if (!InfoSup)
                    {
                        if (terrain.perso2.TypePerso == selection - 1)
                        {
                            menu = new Menu(16);
                            menu.selection = 1;
                            menu.Chargement(Content);
                        }
                        else if (selection == -1)
                        {
                            menu = new Menu(18);
                            menu.Chargement(Content);
                            menu.Nombre = terrain.global.MondeMax;
                            menu.selection = terrain.perso1.TypePerso + 1;
                        }
                        else if (terrain.perso2.SuperPouvoir < 10 || selection - 2 > terrain.global.MondeMax)
                        {
                            menu = new Menu(19);
                            menu.Nombre = terrain.global.MondeMax;
                            menu.Chargement(Content);
                            menu.selection = selection;
                        }
                        else
                        {
                            terrain.perso2.SuperPouvoir -= 10;
                            terrain.perso2.TypePerso = selection - 1;
                            menu = new Menu(16);
                            menu.selection = 1;
                            menu.Chargement(Content);
                        }
                    }
                    else
                    {
                        menuAvent = 19;
                        menu = new Menu(28);
                        menu.Nombre = selection - 1;
                        selectionAvent = menu.Nombre;
                        menu.Chargement(Content);
                    }
                    break;
#endregion
                
                // The world list (menu 20) returns to menu 3.
                case 20:
                    MenuOn = true;
                    menu = new Menu(3);
                    menu.Chargement(Content);
                    break;
                // The success list returns to the menu kept in menuAvent: 2 in game, or 3.
                case 21:
                    MenuOn = true;
                    menu = new Menu(menuAvent);
                    menu.Chargement(Content);
                    break;
                // Difficulty. The choice applies to both players and clears challenge and fun mode
                // before the mode menu (10) opens; back returns to name entry.
                case 22://Choisir la difficulté
                    if (selection == -1)
                    {
                        MenuOn = true;
                        menu = new Menu(9);
                        menu.Texte[0] = "BomberMan";

                    }
                    else
                    {
                        terrain.perso1.Difficultes = selection;
                        terrain.perso2.Difficultes = selection;
                        terrain.modeDefi = false;
                        terrain.modFun = false;

                        MenuOn = true;
                        menu = new Menu(10);
                    }
                    menu.Chargement(Content);

                    break;
                // The player info screens return to the pause info menu kept in menuAvent, 25 or
                // 26.
                case 23:
                case 24:
                    MenuOn = true;
                    menu = new Menu(menuAvent);
                    menu.Chargement(Content);
                    break;
                #region Gestion Menu Pause
                // Single-player pause info. Row 1 opens world info (27), 2 player info (23), and 3
                // or back go to menu 2. menuAvent 25 brings the info screens back here.
                case 25:
                    switch (selection)
                    {
                        case 1:
                            menu = new Menu(27);
                            LoadInfoMonde();
                            break;
                        case 2:
                            menu = new Menu(23);
                            LoadInfoPersoEnJeu(terrain.perso1);
                            break;
                        case -1:
                        case 3:
                            menu = new Menu(2);
                            break;
                    }
                    menuAvent = 25;
                    MenuOn = true;
                    menu.Chargement(Content);
                    break;
                // Two-player pause info. Row 3 shows both players (24), and 4 or back go to menu
                // 2.
                case 26:
                    switch (selection)
                    {
                        case 1:
                            menu = new Menu(27);
                            LoadInfoMonde();
                            break;
                        case 2:
                            menu = new Menu(23);
                            LoadInfoPersoEnJeu(terrain.perso1);
                            break;
                        case 3:
                            menu = new Menu(24);
                            LoadInfoPersoEnJeu(terrain.perso1);
                            LoadInfoPersoEnJeu(terrain.perso2);
                            break;
                        case -1:
                        case 4:
                            menu = new Menu(2);
                            break;
                    }
                    menuAvent = 26;
                    MenuOn = true;
                    menu.Chargement(Content);

                    break;
                // World info returns to the matching pause info menu and keeps the game paused.
                case 27:
                    if (terrain.Mode2Gamer)
                    {
                        MenuOn = true;
                        menu = new Menu(26);
                    }
                    else
                    {
                        MenuOn = true;
                        menu = new Menu(25);
                    }
                    menu.Chargement(Content);
                    terrain.Pause = true;
                    break;
                // Closing the info screen rebuilds the menu it came from (menuAvent). It restores
                // the player, the MondeMax data and the cursor on the viewed row, then clears
                // InfoSup.
                case 28:
                    MenuOn = true;

                    menu = new Menu(menuAvent);
                    // The menu is built from menuAvent before this adjustment. On player 1's
                    // screen menuAvent becomes 12, so case 5 stores the next pick for player 1; on
                    // player 2's screen it stays 5.
                    if (menuAvent == 5)
                    {
                        if (JoueurInfo == 1)
                            menuAvent = 12;
                        else if (JoueurInfo == 2)
                            menuAvent = 5;
                    }

                    menu.Chargement(Content);
                    menu.joueur = JoueurInfo;
                    menu.Nombre = terrain.global.MondeMax;

                    menu.selection = selectionAvent + 1;
                    menu.Information[0, 1] = terrain.global.MondeMax;

                    InfoSup = false;
                    break;
                #endregion
                #region Option Touche
                // General key list for set 0: a row starts redefining that key through menu 17,
                // and back returns to menu 34.
                case 29:
                    MenuOn = true;
                    menu = new Menu(17);
                    NbrDefinirTouche = selection;
                    if (selection == -1)
                    {
                        menu = new Menu(34);
                    }
                    menu.Chargement(Content);
                    menuAvent = 29;
                    break;
                // Picks player 1's (menu 8) or player 2's (menu 13) key list, shown with its
                // current keys; 3 or back return to menu 34.
                case 30://Definir touche
                    switch (selection)
                    {
                        case 1:
                            MenuOn = true;
                            menu = new Menu(8);
                            menu.Chargement(Content);
                            ToucheEnMenu(1);
                            joueurDefinirTouche = 1;
                            // tempsDefinirTouche is reset to 60 each time a key list opens.
                            terrain.tempsDefinirTouche = 60;

                            break;
                        case 2:
                            MenuOn = true;
                            menu = new Menu(13);
                            menu.Chargement(Content);
                            ToucheEnMenu(2);
                            joueurDefinirTouche = 2;
                            terrain.tempsDefinirTouche = 60;
                            break;
                        case -1:
                        case 3:
                            MenuOn = true;
                            menu = new Menu(34);
                            menu.Chargement(Content);
                            break;
                    }
                    break;
                #endregion
                // The first menu, opened by Initialize. Rows 1 or 2 set the language and back
                // defaults to 1; the choice is saved and menu 3 opens.
                case 31://Options langue
                    switch (selection)
                    {
                        case 1:
                        case 2:
                            Global.Langue = selection;
                            break;
                        case -1:
                            Global.Langue = 1;
                            break;
                    }
                    terrain.SaveGlobal();
                    MenuOn = true;
                    menu = new Menu(3);
                    menu.Chargement(Content);
                    break;
                #region Selection Classes
                // Class choice, mirroring case 5, with menuAvent 32 marking player 2's turn. Each
                // pick leads to menu 15; back from player 1 returns to character choice (menu 5)
                // with menuAvent 3.
                case 32:
                    MenuOn = true;
                    menu = new Menu(15);
                    menu.joueur = 1;
                    JoueurInfo = 1;
                    // Player 1's class is stored unless it is player 2's turn; in two-player mode
                    // menu 32 is then rebuilt for player 2.
                    if (menuAvent != 32 && selection != -1)
                    {//Joueur 1
                        terrain.perso1.Classe = selection - 1;
                        if (terrain.Mode2Gamer)
                        {
                            menuAvent = 32;
                            menu = new Menu(32);
                            menu.Information[0, 1] = NbrSuccesTerminer() - 1;
                            menu.joueur = 2;
                            JoueurInfo = 2;
                        }
                    }
                    else if (selection != -1)
                    {//Joueur 2
                        terrain.perso2.Classe = selection - 1;
                        menu.Nombre = 1;
                    }

                    if (selection == -1)
                    {
                        if (menuAvent == 32)
                        {
                            // Back from player 2 returns to player 1's class menu; menuAvent 5
                            // makes the next pick count as player 1's.
                            menuAvent = 5;
                            menu = new Menu(32);
                            menu.Information[0, 1] = NbrSuccesTerminer() - 1;
                            menu.joueur = 1;
                            JoueurInfo = 1;
                        }
                        else
                        {
                            MenuOn = true;
                            menuAvent = 3;
                            menu = new Menu(5);
                            menu.joueur = 1;
                            JoueurInfo = 1;
                            menu.Information[0, 1] = terrain.global.MondeMax;
                        }
                    }
                    else
                    {
                        menu.Information[0, 0] = terrain.perso1.TypePerso;
                        if (terrain.Mode2Gamer)
                            menu.Information[1, 0] = terrain.perso2.TypePerso;
                        else
                            menu.Information[1, 0] = -1;
                    }


                    menu.Chargement(Content);
                    menu.Texte[0] = "";

                    break;
                #endregion
                #region Gestion Option Affichage
                // Display options. Each row toggles one setting and reopens menu 33 on the same
                // row with refreshed labels; row 1 switches language. Row 9 or back return to menu
                // 14 on row 1, and settings are saved on every pass.
                case 33:
                    menu = new Menu(33);
                    switch (selection)
                    {
                        case 1:
                            OptionChangerLangue();
                            break;
                        case 2://Screen
                            // Full screen takes effect at once through ChangerAff.
                            terrain.FullScreenOn = !terrain.FullScreenOn;
                            ChangerAff();
                            break;
                        case 3:
                            terrain.global.AFFAnimation = !terrain.global.AFFAnimation;
                            break;
                        case 4:
                            terrain.global.AFFsucces = !terrain.global.AFFsucces;
                            break;
                        case 5:
                            terrain.global.AFFLvlMonde = !terrain.global.AFFLvlMonde;
                            break;
                        case 6:
                            terrain.global.AFFPouvoir = !terrain.global.AFFPouvoir;
                            break;
                        case 7:
                            terrain.global.AFFBonus = !terrain.global.AFFBonus;
                            break;
                        case 8:
                            terrain.AffichageFPS = !terrain.AffichageFPS;
                            break;
                        case -1:
                        case 9:
                            menu = new Menu(14);
                            selection = 1;
                            break;
                    }
                    MenuOn = true;
                    AffOption(1);
                    menu.Chargement(Content);
                    menu.selection = selection;
                    terrain.SaveGlobal();
                    break;
                #endregion
                // Key setup. Row 1 edits the general set 0 (menu 29), row 2 opens the per-player
                // choice (menu 30), and row 3 or back return to options.
                case 34://Definir les touches
                    switch (selection)
                    {
                        case 1:
                            MenuOn = true;
                            menu = new Menu(29);
                            menu.Chargement(Content);
                            ToucheEnMenu(0);
                            joueurDefinirTouche = 0;
                            terrain.tempsDefinirTouche = 60;

                            break;
                        case 2:
                            MenuOn = true;
                            menu = new Menu(30);
                            menu.Chargement(Content);
                            break;
                        case -1:
                        case 3:
                            MenuOn = true;
                            menu = new Menu(14);
                            menu.Chargement(Content);
                            break;
                    }
                    break;
                // Sound options. Row 3 toggles effects; rows 2 and 4 open the music and effect
                // volume lists with the cursor on the current level plus one.
                case 35:
                    //Option volume & effetsonore & muique on
                    menu = new Menu(35);
                    menu.Chargement(Content);
                    menu.selection = selection;
                    switch (selection)
                    {
                        case 1:
                            terrain.MusiqueOn = !terrain.MusiqueOn;
                            // Turning music on restarts it: in menu mode when options came from
                            // menu 3, and in game mode otherwise. Turning it off stops it.
                            if (terrain.MusiqueOn)
                                if (menuAventOption == 3)
                                    terrain.GestionMusique(true);
                                else
                                    terrain.GestionMusique(false);
                            else
                                terrain.StopMuz();
                            break;
                        case 2:
                            menu = new Menu(40);
                            menu.Chargement(Content);
                            menu.selection = terrain.global.VolumeMusique + 1;
                            break;
                        case 3:
                            terrain.SonOn = !terrain.SonOn;
                            break;
                        case 4:
                            menu = new Menu(41);
                            menu.EffetSonore = terrain.muz.EffetSonore;
                            menu.Chargement(Content);
                            menu.selection = terrain.global.VolumeSon + 1;
                            break;
                        case -1:
                        case 5:
                            menu = new Menu(14);
                            menu.Chargement(Content);
                            break;
                    }
                    MenuOn = true;
                    // AffOption(2) fills whichever menu this case built, and settings are saved on
                    // every pass.
                    AffOption(2);
                    terrain.SaveGlobal();
                    break;
                // Profile. Row 1 shows statistics (menu 38, filled by AffOption(4)), row 2 asks to
                // delete the profile (menu 39), and row 3 or back return to options.
                case 36:
                    switch (selection)
                    {
                        case 1:
                            MenuOn = true;
                            menu = new Menu(38);
                            AffOption(4);
                            menu.ListeScuces = terrain.global.ListeSucces;
                            menu.Chargement(Content);
                            break;
                        case 2:
                            MenuOn = true;
                            menu = new Menu(39);
                            menu.Chargement(Content);
                            break;
                        case -1:
                        case 3:
                            MenuOn = true;
                            menu = new Menu(14);
                            menu.Chargement(Content);
                            break;
                    }
                    break;
                // Cinematic options. Each row toggles one flag and reopens menu 37 on that row. No
                // save is made here, so the change is written by the SaveGlobal at the start of
                // the next ActionMenu call.
                case 37:
                    menu = new Menu(37);
                    menu.Chargement(Content);
                    menu.selection = selection;
                    switch (selection)
                    {
                        case 1:
                            terrain.global.CinIntro = !terrain.global.CinIntro;
                            break;
                        case 2:
                            terrain.global.CinOpen = !terrain.global.CinOpen;
                            break;
                        case 3:
                            terrain.global.CinMonde = !terrain.global.CinMonde;
                            break;
                        case 4:
                            terrain.global.CinFin = !terrain.global.CinFin;
                            break;
                        case -1:
                        case 5:
                            menu = new Menu(14);
                            menu.Chargement(Content);
                            break;
                    }
                    MenuOn = true;
                    AffOption(3);
                    break;
                // The statistics screen returns to the profile menu.
                case 38:
                    MenuOn = true;
                    menu = new Menu(36);
                    menu.Chargement(Content);
                    break;
                // Only selection 1 confirms deletion; any other answer returns to menu 36 with the
                // profile unchanged.
                case 39:
                    MenuOn = true;
                    if (selection == 1)
                        SupprProfil();
                    menu = new Menu(36);
                    menu.Chargement(Content);
                    break;
                // The music volume is read back from the sound player rather than from selection,
                // then stored in the profile.
                case 40:
                    terrain.global.VolumeMusique = terrain.muz.GetVolumeMusique();
                    menu = new Menu(35);
                    AffOption(2);
                    MenuOn = true;
                    menu.Chargement(Content);
                    break;
                // The effect volume is selection - 1, so row 1 is level 0; back keeps the current
                // level.
                case 41:
                    if (selection != -1)
                    {
                        terrain.global.VolumeSon = selection - 1;
                        terrain.muz.VolumeSon(selection - 1);
                    }
                    menu = new Menu(35);
                    AffOption(2);
                    MenuOn = true;
                    menu.Chargement(Content);
                    break;
            }
        }

        /// <summary>
        /// Opens a menu of the given type directly and fills the same data ActionMenu gives that
        /// type, such as save columns, key names, MondeMax or the success list. selection is read
        /// only by types 10, 17 and 28. Type 3 also leaves two-player mode and stops the music.
        /// </summary>
        void NewMenu(int type, int selection)
        {
            MenuOn = true;
            menu = new Menu(type);
            menu.Chargement(Content);
            switch (type)
            {
                case 1://Menu Principal de jouer
                    break;
                case 2://en pause
                    break;
                case 3://menu principal
                    if (terrain.Mode2Gamer)
                    {
                        terrain.Mode2Gamer = false;
                        ChangerAff();
                    }
                    terrain.StopMuz();
                    break;
                case 4://Best menu principal
                    menu.BestScore = terrain.bestScore;
                    break;
                case 5://Selection du monde
                    menu.Information[0, 1] = terrain.global.MondeMax;
                    break;
                case 6://Continuer menu principal
                    AffMondeLoadSave();
                    break;
                case 7://Sauver
                    AffMondeLoadSave();
                    break;
                case 8://Definir toutesss
                    ToucheEnMenu(1);
                    joueurDefinirTouche = 1;
                    terrain.tempsDefinirTouche = 60;
                    break;
                case 9://Menu nom du personnage
                    menu.Texte[0] = "BomberMan";
                    break;
                case 10://Freestyle 
                    terrain.perso1.Difficultes = selection;
                    break;

                case 11://Defi
                    AffMondeLoadSave();
                    terrain.modFun = true;
                    menu.Information[0, 1] = terrain.global.MondeMax;
                    break;
                case 12://Freestyle
                    terrain.modFun = false;
                    break;
                case 13://Definir toutesss 
                    ToucheEnMenu(2);
                    joueurDefinirTouche = 2;
                    terrain.tempsDefinirTouche = 60;
                    break;
                case 14://Options principal
                    break;
                case 15://Game over
                    menu.Texte[0] = "";

                    break;
                case 16://selection du monde SJ
                    break;
                case 17://Menu Touche
                    NbrDefinirTouche = selection;
                    break;
                case 18://Selection du monde
                    menu.Information[0, 1] = terrain.global.MondeMax;
                    break;
                case 19://Selection du monde Joueur 2
                    menu.Information[0, 1] = terrain.global.MondeMax;
                    break;
                case 20:
                    break;
                case 21:
                    menu.ListeScuces = terrain.global.ListeSucces;
                    terrain.Pause = true;

                    break;
                case 22:
                    break;
                #region Case des menu en jeux
                case 23:
                    LoadInfoPersoEnJeu(terrain.perso1);
                    break;
                case 24:

                    LoadInfoPersoEnJeu(terrain.perso1);
                    LoadInfoPersoEnJeu(terrain.perso2);
                    break;
                case 25:
                    break;
                case 26://Menu Pause P2
                    terrain.Pause = true;
                    break;
                case 27:
                    LoadInfoMonde();
                    break;
                #endregion
                case 28:
                    menu.Nombre = selection - 1;
                    selectionAvent = menu.Nombre;
                    break;
                case 29:
                    ToucheEnMenu(0);
                    joueurDefinirTouche = 0;
                    terrain.tempsDefinirTouche = 60;
                    break;
                case 30:
                    break;
            }
        }

        #region Information                
        /// <summary>
        /// Writes one player's stats into column 0 of menu.Information after zeroing the whole
        /// array. Rows 0 to 4 hold the character, SuperPouvoir, puissance - 1, speed times 100 and
        /// score. Rows 5 to 11 hold 1 for each item the player owns. Rows 12 to 15 hold the four
        /// bost multipliers as percentages.
        /// </summary>
        void LoadInfoPersoEnJeu(Perso perso)
        {
            Array.Clear(menu.Information, 0, menu.Information.Length);

            menu.Information[0, 0] = perso.TypePerso;
            menu.Information[1, 0] = perso.SuperPouvoir;
            menu.Information[2, 0] = perso.puissance - 1;
            // Speed is truncated after scaling, so a VitessePerso of 1.256 gives 125.
            menu.Information[3, 0] = (long)(perso.VitessePerso * 100);
            menu.Information[4, 0] = perso.score;
            if (perso.bouclier)
                menu.Information[5, 0] = 1;
            if (perso.BombePassante)
                menu.Information[6, 0] = 1;
            if (perso.FlamePassente)
                menu.Information[7, 0] = 1;
            if (perso.Carte)
                menu.Information[8, 0] = 1;
            if (perso.Boussole)
                menu.Information[9, 0] = 1;
            if (perso.MurPassente)
                menu.Information[10, 0] = 1;
            if (perso.Detonateur)
                menu.Information[11, 0] = 1;
            // The multipliers are rounded instead: a bostAtk of 0.876 gives 88, and 1.5 gives 150.
            menu.Information[12, 0] = (long)Math.Round(perso.bostAtk * 100);
            menu.Information[13, 0] = (long)Math.Round(perso.bostDef * 100);
            menu.Information[14, 0] = (long)Math.Round(perso.bostOr * 100);
            menu.Information[15, 0] = (long)Math.Round(perso.bostVie * 100);
        }
        /// <summary>
        /// Fills column 0 for the world info screen: world, level and player 1's play time, then
        /// difficulty and mode. Challenge mode shows difficulty 4 and mode 2; otherwise it shows
        /// player 1's difficulty and mode 1 for fun or 0 for normal.
        /// </summary>
        void LoadInfoMonde()
        {
            menu.Information.Initialize();
            menu.Information[0, 0] = terrain.Monde;
            menu.Information[1, 0] = terrain.Lvl;
            menu.Information[2, 0] = terrain.perso1.TempsDeJeu;
            if (terrain.modeDefi)
            {
                menu.Information[3, 0] = 4;
                menu.Information[4, 0] = 2;
            }
            else
            {
                menu.Information[3, 0] = terrain.perso1.Difficultes;
                if (terrain.modFun)
                    menu.Information[4, 0] = 1;
                else
                    menu.Information[4, 0] = 0;
            }
        }
        #endregion

        /// <summary>
        /// Called each tick while menu 17 is open. It asks the terrain to capture key
        /// NbrDefinirTouche for the given set and returns true once it has. On success the index
        /// moves to the next key, capped at 8; the set is saved to "Sauvegarde/Configuration" plus
        /// the set number, sound 6 plays, and Update then calls ActionMenu(17, 0).
        /// </summary>
        bool GestionKeys(int joueur)
        {
            bool rep = false;
            Touche touche;
            if (joueur == 1) touche = terrain.touche1;
            else if (joueur == 2) touche = terrain.touche2;
            else touche = terrain.touche0;

            if (terrain.DefinirTouche(NbrDefinirTouche, joueur))
            {
                if (NbrDefinirTouche < 8)
                    NbrDefinirTouche++;
                terrain.SaveTouche("Sauvegarde/Configuration" + joueur, touche);
                terrain.NouvelleMusique(6);
                rep = true;
            }

            return rep;
        }

        #endregion
        #region Message si NON DISPONIBLE
        /// <summary>
        /// Each tick on menu 9, player 1's name is replaced by what Entertexte(11) returns; Update
        /// then copies it to the menu's first text line.
        /// </summary>
        void GestionName()
        {
            terrain.perso1.Name = terrain.Entertexte(11);
        }
        #endregion
        #region Opening
        /// <summary>
        /// Moves the opening offset by a fixed step for shake frames 1 to 10 and returns it
        /// unchanged for any other frame. Over frames 1 to 10 the x steps (-1, -2, -2, 2, 2, -2,
        /// -2, 2, 2, 1) sum to 0, and so do the y steps, so each shake ends where it began.
        /// </summary>
        Vector2 TramblementOpening(Vector2 decalage, int temps)
        {
            int x = (int)decalage.X;
            int y = (int)decalage.Y;
            switch (temps)
            {
                case 1:
                    x += -1;
                    y += -2;
                    break;
                case 2:
                    x += -2;
                    y += -2;
                    break;
                case 3:
                    x += -2;
                    y += -2;
                    break;
                case 4:
                    x += 2;
                    y += 1;
                    break;
                case 5:
                    x += 2;
                    y += 1;
                    break;
                case 6:
                    x += -2;
                    y += 1;
                    break;
                case 7:
                    x += -2;
                    y += 1;
                    break;
                case 8:
                    x += 2;
                    y += 2;
                    break;
                case 9:
                    x += 2;
                    y += 2;
                    break;
                case 10:
                    x += 1;
                    y += -2;
                    break;
            }

            return new Vector2(x, y);
        }

        /// <summary>
        /// Loads the four opening text lines in five sizes each. Update calls it when tempsOpening
        /// reaches 2, before the first of these textures is drawn at tick 10.
        /// </summary>
        void ChargementOpening(int type)
        {
            OpeningRalmerelX1 = Content.Load<Texture2D>("Open/RalmerelX1");
            OpeningRalmerelX15 = Content.Load<Texture2D>("Open/RalmerelX15");
            OpeningRalmerelX2 = Content.Load<Texture2D>("Open/RalmerelX2");
            OpeningRalmerelX3 = Content.Load<Texture2D>("Open/RalmerelX3");
            OpeningRalmerelX4 = Content.Load<Texture2D>("Open/RalmerelX4");

            OpeningProducX1 = Content.Load<Texture2D>("Open/ProducX1");
            OpeningProducX15 = Content.Load<Texture2D>("Open/ProducX15");
            OpeningProducX2 = Content.Load<Texture2D>("Open/ProducX2");
            OpeningProducX3 = Content.Load<Texture2D>("Open/ProducX3");
            OpeningProducX4 = Content.Load<Texture2D>("Open/ProducX4");

            OpeningPresenteX1 = Content.Load<Texture2D>("Open/PresenteX1");
            OpeningPresenteX15 = Content.Load<Texture2D>("Open/PresenteX15");
            OpeningPresenteX2 = Content.Load<Texture2D>("Open/PresenteX2");
            OpeningPresenteX3 = Content.Load<Texture2D>("Open/PresenteX3");
            OpeningPresenteX4 = Content.Load<Texture2D>("Open/PresenteX4");

            OpeningTitreX1 = Content.Load<Texture2D>("Open/TitreX1");
            OpeningTitreX15 = Content.Load<Texture2D>("Open/TitreX15");
            OpeningTitreX2 = Content.Load<Texture2D>("Open/TitreX2");
            OpeningTitreX3 = Content.Load<Texture2D>("Open/TitreX3");
            OpeningTitreX4 = Content.Load<Texture2D>("Open/TitreX4");
        }

        /// <summary>
        /// Draws the opening for the current tempsOpening. Four text lines appear at ticks 10, 60,
        /// 110 and 160; each shows its X4, X3, X2 and X15 textures for three ticks apiece, then
        /// stays as its X1 texture. They are centred on x 160, half of the 320-pixel view, at y
        /// 130, 170, 210 and 250.
        /// </summary>
        void DrawOpenig()
        {
            #region Affichage...
            // Shakes run over ticks 24 to 50, 74 to 100, 124 to 150 and 174 to 200, just after
            // each line settles. Subtracting the start gives frames 0 to 26, of which only 1 to 10
            // move the offset.
            if (24 <= tempsOpening && tempsOpening <= 50)
                DecalageOpening = TramblementOpening(DecalageOpening, tempsOpening - 24);
            if (74 <= tempsOpening && tempsOpening <= 100)
                DecalageOpening = TramblementOpening(DecalageOpening, tempsOpening - 74);
            if (124 <= tempsOpening && tempsOpening <= 150)
                DecalageOpening = TramblementOpening(DecalageOpening, tempsOpening - 124);
            if (174 <= tempsOpening && tempsOpening <= 200)
                DecalageOpening = TramblementOpening(DecalageOpening, tempsOpening - 174);

            // The background follows the shake offset; lines still growing are drawn without it.
            spriteBatch.Draw(OpeningFond, new Vector2(DecalageOpening.X, DecalageOpening.Y), Color.White);
            if (10 <= tempsOpening && tempsOpening <= 21)
            {
                #region Animation logo
                // At tick 14 the logo uses its X3 texture, placed by subtracting half its width
                // and height from the centre point.
                if (tempsOpening >= 10 && tempsOpening <= 12)
                    spriteBatch.Draw(OpeningRalmerelX4, new Vector2(160 - OpeningRalmerelX4.Width / 2,
                                                                  130 - OpeningRalmerelX4.Height / 2),
                                                                    Color.White);
                if (tempsOpening >= 13 && tempsOpening <= 15)
                    spriteBatch.Draw(OpeningRalmerelX3, new Vector2(160 - OpeningRalmerelX3.Width / 2,
                                                                  130 - OpeningRalmerelX3.Height / 2),
                                                                    Color.White);
                if (tempsOpening >= 16 && tempsOpening <= 18)
                    spriteBatch.Draw(OpeningRalmerelX2, new Vector2(160 - OpeningRalmerelX2.Width / 2,
                                                                  130 - OpeningRalmerelX2.Height / 2),
                                                                    Color.White);
                if (tempsOpening >= 19 && tempsOpening <= 21)
                    spriteBatch.Draw(OpeningRalmerelX15, new Vector2(160 - OpeningRalmerelX15.Width / 2,
                                                                  130 - OpeningRalmerelX15.Height / 2),
                                                                    Color.White);
                #endregion
            }
            else if (21 < tempsOpening)
                spriteBatch.Draw(OpeningRalmerelX1, new Vector2(160 - OpeningRalmerelX1.Width / 2 + DecalageOpening.X,
                                                              130 - OpeningRalmerelX1.Height / 2 + DecalageOpening.Y),
                                                                    Color.White);
            // Same timing as the logo, 50 ticks later, one row lower.
            if (60 <= tempsOpening && tempsOpening <= 71)
            {
                #region Animation 'on a produit ca'
                if (tempsOpening >= 60 && tempsOpening <= 62)
                    spriteBatch.Draw(OpeningProducX4, new Vector2(160 - OpeningProducX4.Width / 2,
                                                                  170 - OpeningProducX4.Height / 2),
                                                                    Color.White);
                if (tempsOpening >= 63 && tempsOpening <= 65)
                    spriteBatch.Draw(OpeningProducX3, new Vector2(160 - OpeningProducX3.Width / 2,
                                                                  170 - OpeningProducX3.Height / 2),
                                                                    Color.White);
                if (tempsOpening >= 66 && tempsOpening <= 68)
                    spriteBatch.Draw(OpeningProducX2, new Vector2(160 - OpeningProducX2.Width / 2,
                                                                  170 - OpeningProducX2.Height / 2),
                                                                    Color.White);
                if (tempsOpening >= 69 && tempsOpening <= 71)
                    spriteBatch.Draw(OpeningProducX15, new Vector2(160 - OpeningProducX15.Width / 2,
                                                                  170 - OpeningProducX15.Height / 2),
                                                                    Color.White);
                #endregion
            }
            else if (71 < tempsOpening)
                spriteBatch.Draw(OpeningProducX1, new Vector2(160 - OpeningProducX1.Width / 2 + DecalageOpening.X,
                                                              170 - OpeningProducX1.Height / 2 + DecalageOpening.Y),
                                                                    Color.White);
            if (110 <= tempsOpening && tempsOpening <= 121)
            {
                #region Animation 'presente'
                if (tempsOpening >= 110 && tempsOpening <= 112)
                    spriteBatch.Draw(OpeningPresenteX4, new Vector2(160 - OpeningPresenteX4.Width / 2,
                                                                  210 - OpeningPresenteX4.Height / 2),
                                                                    Color.White);
                if (tempsOpening >= 113 && tempsOpening <= 115)
                    spriteBatch.Draw(OpeningPresenteX3, new Vector2(160 - OpeningPresenteX3.Width / 2,
                                                                  210 - OpeningPresenteX3.Height / 2),
                                                                    Color.White);
                if (tempsOpening >= 116 && tempsOpening <= 118)
                    spriteBatch.Draw(OpeningPresenteX2, new Vector2(160 - OpeningPresenteX2.Width / 2,
                                                                  210 - OpeningPresenteX2.Height / 2),
                                                                    Color.White);
                if (tempsOpening >= 119 && tempsOpening <= 121)
                    spriteBatch.Draw(OpeningPresenteX15, new Vector2(160 - OpeningPresenteX15.Width / 2,
                                                                  210 - OpeningPresenteX15.Height / 2),
                                                                    Color.White);
                #endregion
            }
            else if (121 < tempsOpening)
                spriteBatch.Draw(OpeningPresenteX1, new Vector2(160 - OpeningPresenteX1.Width / 2 + DecalageOpening.X,
                                                                210 - OpeningPresenteX1.Height / 2 + DecalageOpening.Y),
                                                                    Color.White);
            if (160 <= tempsOpening && tempsOpening <= 171)
            {
                #region Animation 'bombermaze'
                if (tempsOpening >= 160 && tempsOpening <= 162)
                    spriteBatch.Draw(OpeningTitreX4, new Vector2(160 - OpeningTitreX4.Width / 2,
                                                                  250 - OpeningTitreX4.Height / 2),
                                                                    Color.White);
                if (tempsOpening >= 163 && tempsOpening <= 165)
                    spriteBatch.Draw(OpeningTitreX3, new Vector2(160 - OpeningTitreX3.Width / 2,
                                                                  250 - OpeningTitreX3.Height / 2),
                                                                    Color.White);
                if (tempsOpening >= 166 && tempsOpening <= 168)
                    spriteBatch.Draw(OpeningTitreX2, new Vector2(160 - OpeningTitreX2.Width / 2,
                                                                  250 - OpeningTitreX2.Height / 2),
                                                                    Color.White);
                if (tempsOpening >= 169 && tempsOpening <= 171)
                    spriteBatch.Draw(OpeningTitreX15, new Vector2(160 - OpeningTitreX15.Width / 2,
                                                                  250 - OpeningTitreX15.Height / 2),
                                                                    Color.White);
                #endregion
            }
            else if (171 < tempsOpening)
                spriteBatch.Draw(OpeningTitreX1, new Vector2(160 - OpeningTitreX1.Width / 2 + DecalageOpening.X,
                                                             250 - OpeningTitreX1.Height / 2 + DecalageOpening.Y),
                                                                    Color.White);
            #endregion
        }
        #endregion
        #region Draw InfoJoueur + FPS
        /// <summary>
        /// Draws a player's life, invincibility, fragment and shield bars, unless MalusDisparition
        /// hides them. Blink and step timings use player 1's TempsDeJeu on both screens, so the two
        /// views stay in step.
        /// </summary>
        void ViePerso(Perso perso)
        {
            if (!perso.MalusDisparition)
            {
                // Fill from 0 to 89, computed from VieReel over 23 times bostVie. VieReel 11.5
                // with bostVie 1 gives 44, so the sheet row at y 16 * (89 - 44) = 720 is drawn;
                // full life draws row 0.
                int decalageTaillebarre = (int)(89.0 * (perso.VieReel /
                    (23.0 * perso.bostVie)));

                spriteBatch.Draw(BarreVie, new Vector2(4, 4), new Rectangle(0,
                    16 * (89 - decalageTaillebarre), 96, 16),
                    Color.White);

                // Below 8, the low-life overlay blinks on 4 ticks out of every 8.
                if (terrain.perso1.TempsDeJeu % 8 < 4 && decalageTaillebarre < 8)
                {
                    spriteBatch.Draw(BarreVie, new Vector2(4, 4), new Rectangle(0, 16 * 97 + 8,
                        96, 16),
                        Color.White);
                }



                // Below 3, a warning sound plays every 36 ticks while the player is alive and no
                // menu is open.
                if (terrain.perso1.TempsDeJeu % 36 == 0 && perso.VieReel > 0 &&
                    decalageTaillebarre < 3 && !MenuOn)
                {
                    terrain.NouvelleMusique(11);
                }



                // The invincibility overlay blinks on the other 4 ticks of each 8, so it
                // alternates with the low-life overlay.
                if (terrain.perso1.TempsDeJeu % 8 > 3 && perso.TempsInvinsible > 0)
                {
                    spriteBatch.Draw(BarreVie, new Vector2(4, 4), new Rectangle(0, 16 * 96 + 8,
                        96, 16),
                        Color.White);
                }

                // The fragment count picks an 8x8 cell along the sheet row at y 1536.
                spriteBatch.Draw(BarreVie, new Vector2(8, 8), new Rectangle(8 * perso.Fragment,
                        16 * 96, 8, 8),
                        Color.White);

                // The sweep plays during the first part of each 150-tick cycle, longer for fuller
                // bars. A full bar (89) gives 48 * 89 / 88 = 48 ticks and 44 gives 24. The cell
                // shown is AnimationVie / 1.5, so up to 32 cells.
                AnimationVie++;
                AnimationVie %= 150;
                if (AnimationVie < (int)(48.0 * Math.Round((double)decalageTaillebarre) /
                    88.0))
                {
                    spriteBatch.Draw(EffetBarreVie, new Vector2(4, 4), new Rectangle(0,
                        16 * (int)(AnimationVie / 1.5), 96, 16),
                        Color.White);
                }

                // The shield gauge gains one step every 4 ticks, up to 12, while the shield is
                // held, and loses one step every 4 ticks after it is gone. Its source y is 1440 +
                // 8 * (12 - BouclierReel), so 1440 when the gauge is full.
                if (perso.bouclier)
                {
                    if (terrain.perso1.TempsDeJeu % 4 == 0 && perso.BouclierReel != 12)
                        perso.BouclierReel++;
                    spriteBatch.Draw(BarreVie, new Vector2(4, 14), new Rectangle(0,
                        16 * 90 + 8 * (12 - perso.BouclierReel), 96, 8),
                        Color.White);
                }
                else if (perso.BouclierReel > 0)
                {
                    spriteBatch.Draw(BarreVie, new Vector2(4, 14), new Rectangle(0,
                        16 * 90 + 8 * (12 - perso.BouclierReel), 96, 8),
                        Color.White);
                    if (terrain.perso1.TempsDeJeu % 4 == 0)
                        perso.BouclierReel--;
                }
            }
        }

        #region TempFPS
        /// <summary>
        /// Counts this frame and draws FPS right-aligned to four characters plus 'f', so 60 shows
        /// as "  60f". The text sits lower on menus (y 370) than during play (y 285).
        /// </summary>
        void DrawFPS()
        {
            frameConteur++;
            if (!MenuOn)
                spriteBatch.DrawString(PolicePetite, (string.Format("{0,4:0}", FPS.ToString()) + 'f'), new Vector2(285, 285), Color.Gray);
            else
                spriteBatch.DrawString(PolicePetite, (string.Format("{0,4:0}", FPS.ToString()) + 'f'), new Vector2(285, 370), Color.Gray);
        #endregion

        }
        #endregion
        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // TempoUpdate wraps at 600 and is only used to space IconeTempUpdate calls.
            TempoUpdate++;
            TempoUpdate %= 600;

            int EcranAffichNBrMonstre = 0;

            // The opening textures load at tick 2, while only the background is on screen.
            if (tempsOpening == 2)
                ChargementOpening(0);

            #region Timer global

            // Once more than a second has gathered, the frame count becomes the FPS shown.
            EcartTemps += gameTime.ElapsedGameTime;
            if (EcartTemps > TimeSpan.FromSeconds(1))
            {
                EcartTemps -= TimeSpan.FromSeconds(1);
                FPS = frameConteur;
                frameConteur = 0;
            }
            #endregion
            // Nothing below runs while the window is inactive or while the 300-tick opening is
            // still playing.
            if (this.IsActive)
            {
                if (300 <= tempsOpening)
                {
                    // The mouse cursor is shown only while a menu is open.
                    this.IsMouseVisible = MenuOn;
                    #region Mort du PERSO AVEC REINITIALISATION DU GAMEOVER
                    // A single player ends the run when player 1 dies; two players end it only
                    // when both are dead. The level reloads while player 1, or player 2 in
                    // two-player mode, still has lives.
                    if ((terrain.perso1.Mort && !terrain.Mode2Gamer) || (terrain.perso1.Mort && terrain.perso2.Mort && terrain.Mode2Gamer))
                    {
                        if (terrain.perso1.vie > 0 || (terrain.perso2.vie > 0 && terrain.Mode2Gamer))
                        {
                            terrain.ChargementLvl();
                        }
                        else
                        {
                            // Game over: sound 5 plays, player 1's score is recorded, the score
                            // table (menu 4) opens, scores are saved to "Sauvegarde/File0", both
                            // death flags are cleared and menu music starts.
                            terrain.NouvelleMusique(5);
                            terrain.NewScore(terrain.perso1.score);
                            MenuOn = true;
                            menu = new Menu(4);
                            menu.Chargement(Content);
                            menu.BestScore = terrain.bestScore;
                            terrain.SaveScore("Sauvegarde/File0");
                            terrain.perso1.Mort = false;
                            terrain.perso2.Mort = false;
                            terrain.StopMuz();
                            terrain.GestionMusique(MenuOn);
                        }

                    }
                    #endregion

                    #region Perso != null Stop la map en eco
                    // A new game requested by the terrain starts here, and the request is cleared.
                    if (terrain.NewPartie)
                    {
                        terrain.NouvellePartie();
                        terrain.NewPartie = false;
                    }
                    #endregion
                    #region Nouveau Lvl, Shold Exit? LVL Future= Monde + 1
                    // In challenge mode every finished level opens menu 1.
                    if (terrain.NewLvl && terrain.modeDefi)
                    {
                        terrain.NewLvl = false;
                        menu = new Menu(1);
                        menu.Chargement(Content);
                        MenuOn = true;
                        terrain.NewLvl = false;
                    }
                    else
                    {
                        // A world's last level is Lvl 4 when Monde % 4 is 3, and Lvl 3 otherwise:
                        // Monde 3 ends at its fifth level, Monde 0 at its fourth. There, with
                        // world cinematics on and none playing or finished, cinematic 4 (two
                        // players) or 3 starts.
                        if ((terrain.Lvl == 4 || (terrain.Lvl == 3 && terrain.Monde % 4 != 3)) && (terrain.NewLvl && !terrain.CinematiqueEncour) && !terrain.FinCine)
                            #region Nouvelle cine
                            if (terrain.global.CinMonde)
                            {
                                if (terrain.Mode2Gamer)
                                    terrain.NewCinematique(4);
                                else
                                    terrain.NewCinematique(3);
                            }
                        #endregion

                        // The menu waits until no cinematic is running; FinCine is cleared so the
                        // next world's cinematic can play.
                        if (terrain.NewLvl && !terrain.CinematiqueEncour)
                        {
                            terrain.FinCine = false;

                            // A world's last level opens menu 16 and may raise the records; other
                            // levels open menu 1.
                            if (terrain.Lvl == 4 || (terrain.Lvl == 3 && terrain.Monde % 4 != 3))
                            {
                                menu = new Menu(16);
                                // Information[0, 0] holds a newly reached world number, or stays 0
                                // when no record was set.
                                menu.Information[0, 0] = 0;
                                if (!terrain.Mode2Gamer)
                                {
                                    // Single-player records raise MondeMax only outside fun mode.
                                    if (terrain.global.MondeMax < terrain.Monde + 1)
                                    {
                                        if (!terrain.perso1.modeFun)
                                        {
                                            menu.Information[0, 0] = terrain.Monde + 1;
                                            terrain.global.MondeMax = terrain.Monde + 1;
                                            terrain.SaveGlobal();
                                        }
                                    }
                                }
                                else
                                {
                                    // Two-player records raise MondeMaxMulti, and MondeMax with it
                                    // when MondeMaxMulti is higher. In fun mode Monde is set to -1
                                    // instead.
                                    if (terrain.global.MondeMaxMulti < terrain.Monde + 1)
                                    {
                                        if (!terrain.perso1.modeFun)
                                        {
                                            terrain.global.MondeMaxMulti = terrain.Monde + 1;
                                            if (terrain.global.MondeMaxMulti > terrain.global.MondeMax)//MondeMaxMulti
                                            {
                                                terrain.global.MondeMax = terrain.Monde + 1;
                                                menu.Information[0, 0] = terrain.global.MondeMax;
                                            }
                                            terrain.SaveGlobal();
                                        }
                                        else
                                            terrain.Monde = -1;//On le remet en déphasage pour faire un monde supplémentaire en première partie
                                    }
                                }
                            }
                            else
                                menu = new Menu(1);
                            menu.Chargement(Content);
                            MenuOn = true;

                            terrain.NewLvl = false;
                        }
                    }
                    #endregion
                    #region Gestion Menu Menu Pause @ (fin partie) // souris
                    // A pause requested from the game opens menu 2 when no menu is showing.
                    if (terrain.Pause && !MenuOn)
                    {
                        menu = new Menu(2);
                        menu.Chargement(Content);
                        MenuOn = true;
                    }
                    #endregion
                    #region Gestion Textes 7h
                    if (MenuOn)
                    {
                        // Menu 17 captures raw keys through GestionKeys, so its normal navigation
                        // is skipped.
                        if (menu.type != 17)
                            menu.ToucheMenu();
                        if (menu.type == 9)//Menu Propre pour l'entrer du nom
                        {
                            GestionName();
                            menu.Texte[0] = terrain.perso1.Name;
                        }
                        // While menu 11 is open, the highlighted world is loaded into terrain at
                        // level 0 on each tick.
                        if (menu.type == 11)//Monde qui a le mode fun activé
                        {
                            terrain.Lvl = 0;
                            if (menu.selection != -1)
                                terrain.Monde = menu.selection - 1;
                        }
                        // Type and selection are copied before menu may be set to null. MenuOn is
                        // cleared before ActionMenu, so a branch that builds no menu returns to
                        // play.
                        if (menu.selectionner && menu.type != 17)
                        {
                            terrain.NouvelleMusique(8);
                            int tempMenuType = menu.type;
                            int tempMenuselction = menu.selection;
                            MenuOn = false;
                            InfoSup = menu.InfoSup;
                            if (!InfoSup)
                                menu = null;
                            ActionMenu(tempMenuType, tempMenuselction);
                        }
                        else if (menu.type == 17)
                        {
                            if (GestionKeys(joueurDefinirTouche))
                            {
                                terrain.NouvelleMusique(8);
                                MenuOn = false;
                                menu = null;
                                ActionMenu(17, 0);
                            }
                        }
                    }
                    if (MenuOn)
                    {
                        if (menu.type != 17)
                            menu.ToucheMenu();
                        EcranAffichNBrMonstre = menu.type;
                    }
                    #endregion
                    #region Gestion de dialogue
                    // Dialogue, cinematics and animated text advance even while a menu is open.
                    terrain.DialogueUpdate();
                    terrain.CineUpdate();
                    terrain.TexteAnimeUpdate();
                    #endregion
                    if (TempoUpdate % 10 == 3)
                        terrain.IconeTempUpdate();
                    #region Gestion du temps
                    // The world advances only with no menu, no cinematic and TempsCercle at 0.
                    if (!MenuOn && terrain.TempsCercle == 0 && !terrain.CinematiqueEncour)
                    {
                        #region Update global
                        terrain.UpdateBombe();
                        terrain.Updateflamme();
                        terrain.UpdateMonstre();
                        terrain.UpdateLuciole();
                        #endregion
                        #region Update Combo
                        // The combo timer counts down one per tick; at 0 the multiplier falls back
                        // to 1.
                        if (terrain.TempsCombo != 0)
                            terrain.TempsCombo--;
                        else if (terrain.Combo != 1)
                            terrain.Combo = 1;
                        #endregion

                        #region Perso 1
                        // For each player: input, contact and items first, then the per-player
                        // update, destruction and bonuses, which run only while that player is
                        // alive.
                        terrain.TouchePerso(1);//Touchée du joueur 1

                        terrain.ContactDuel(terrain.perso1);

                        terrain.UpdateItem(terrain.perso1);
                        terrain.UpdateItem(terrain.perso1);
                        if (!terrain.perso1.Mort)
                        {
                            terrain.perso1.UpdatePerso();//Detonateur, abilité spécial
                            terrain.UpdateDestruction(terrain.perso1);
                            terrain.UpdateBonus(terrain.perso1);
                        }
                        #endregion
                        #region Perso 2
                        if (terrain.Mode2Gamer)
                        {
                            terrain.TouchePerso(2);

                            terrain.ContactDuel(terrain.perso2);

                            terrain.UpdateItem(terrain.perso2);
                            terrain.UpdateItem(terrain.perso2);
                            if (!terrain.perso2.Mort)
                            {
                                terrain.perso2.UpdatePerso();//Detonateur, abilité spécial
                                terrain.UpdateDestruction(terrain.perso2);
                                terrain.UpdateBonus(terrain.perso2);
                            }
                            // Player 2's score is overwritten with player 1's each frame, so
                            // the duo shares one score, even once player 2 is out.
                            terrain.perso2.score = terrain.perso1.score;
                        }
                        #endregion

                        terrain.TranblementUpdata();
                    }
                    #endregion
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Draws one player's bottom HUD from y 300. It shows the acceleration, flame power and
        /// experience bars, the level, lives, monsters left, bombs left, world.level, score, name,
        /// SuperPouvoir and combo, plus the combo and malus timers at the top. Under
        /// MalusDisparition only the base strip is drawn.
        /// </summary>
        void DrawInfo(Perso perso)
        {
            int decalage = 0;
            spriteBatch.Draw(Barre, new Vector2(0, decalage + 320), Color.White);
            if (!perso.MalusDisparition)
            {
                // The acceleration bar is 291 pixels long at Terrain.TEMPSMAXACC.
                if (perso.Acceleration > 0)
                    spriteBatch.Draw(BarreAcc, new Vector2(0, decalage + 300), new Rectangle(0, 0, (int)(291f * ((float)perso.Acceleration / Terrain.TEMPSMAXACC)), 5), Color.White);

                // The power bar is 16 pixels for each point above 1, capped at 18 points, or 288
                // pixels.
                int decalagePuissance = perso.puissance - 1;
                if (decalagePuissance > 18)
                    decalagePuissance = 18;

                spriteBatch.Draw(BarreFlammeAvec, new Vector2(0, decalage + 305), new Rectangle(0, 0, decalagePuissance * 16, 5), Color.White);
                // The experience bar is 289 pixels long when EXP reaches ExpToUp.
                spriteBatch.Draw(BarreExp, new Vector2(2, decalage + 312), new Rectangle(0, 0, (int)(289 * ((double)terrain.global.EXP / terrain.ExpToUp())), 6), Color.White);

                spriteBatch.Draw(BarreProgress, new Vector2(0, decalage + 300), Color.White);


                // The level number moves left for two digits and, from 100, is padded to four
                // characters.
                if (terrain.global.LVL < 10)
                    spriteBatch.DrawString(PoliceLvl, terrain.global.LVL.ToString(), new Vector2(299, decalage + 298), Color.Gold);
                else if (terrain.global.LVL < 100)
                    spriteBatch.DrawString(PoliceLvl, terrain.global.LVL.ToString(), new Vector2(294, decalage + 298), Color.Gold);
                else
                    spriteBatch.DrawString(PoliceLvl, (String.Format("{0,4:0}", terrain.global.LVL)), new Vector2(279, decalage + 298), Color.Gold);



                // World and level count from 0 internally and are shown from 1, so Monde 2 at Lvl
                // 0 prints "3.1".
                int nMonde = terrain.Monde + 1;
                int nbrBombeRestante = perso.NbrBombeMax - perso.bombeposer;
                int nLvl = terrain.Lvl + 1;
                spriteBatch.DrawString(PoliceInfo, perso.vie.ToString(), new Vector2(33, decalage + 325), Color.Gold);
                spriteBatch.DrawString(PoliceInfo, terrain.MonstreEnVie.ToString(), new Vector2(33, decalage + 354), Color.Gold);


                spriteBatch.DrawString(PoliceInfo, nbrBombeRestante.ToString(), new Vector2(89, decalage + 325), Color.Gold);
                spriteBatch.DrawString(PoliceInfo, nMonde.ToString() + "." + nLvl.ToString(), new Vector2(88, decalage + 354), Color.Gold);

                #region Score
                // The shown score climbs toward the real one by 1 plus a seventieth of the gap
                // each frame; a gap of 7000 adds 101. It is then clamped if it overshoots or the
                // score drops.
                if (perso.scoreVu < perso.score)
                    perso.scoreVu += 1 + (perso.score - perso.scoreVu) / 70;
                if (perso.scoreVu > perso.score)
                    perso.scoreVu = perso.score;

                string cScoreVu = perso.scoreVu.ToString();
                // Above 100,000 the score is divided and given a K, M, G or T suffix so at least
                // three digits show: 250,000 prints "250K" and 123,456,789 prints "123M". Scores
                // of 100,000 and below print in full.
                if (perso.scoreVu > 100000000000000)
                {
                    long scoreSpe = perso.scoreVu / 1000000000000;
                    cScoreVu = scoreSpe.ToString() + 'T';
                }
                else if (perso.scoreVu > 100000000000)
                {
                    long scoreSpe = perso.scoreVu / 1000000000;
                    cScoreVu = scoreSpe.ToString() + 'G';
                }
                else if (perso.scoreVu > 100000000)
                {
                    long scoreSpe = perso.scoreVu / 1000000;
                    cScoreVu = scoreSpe.ToString() + 'M';
                }
                else if (perso.scoreVu > 100000)
                {
                    long scoreSpe = perso.scoreVu / 1000;
                    cScoreVu = scoreSpe.ToString() + 'K';
                }
                // Fun-mode games draw the score in a darker gold.
                if (terrain.perso1.modeFun)
                    spriteBatch.DrawString(PoliceInfo, cScoreVu, new Vector2(160, decalage + 325), Color.Goldenrod);
                else
                    spriteBatch.DrawString(PoliceInfo, cScoreVu, new Vector2(160, decalage + 325), Color.Gold);
                #endregion

                spriteBatch.DrawString(PoliceInfo, perso.Name, new Vector2(128, decalage + 354), Color.Gold);

                // SuperPouvoir turns red while it is below the character's crystal cost.
                if (terrain.CoutCristaux(perso.TypePerso) > perso.SuperPouvoir)
                    spriteBatch.DrawString(PoliceInfo, perso.SuperPouvoir.ToString(), new Vector2(280, decalage + 325), Color.Red);
                else
                    spriteBatch.DrawString(PoliceInfo, perso.SuperPouvoir.ToString(), new Vector2(280, decalage + 325), Color.Gold);
                spriteBatch.DrawString(PoliceInfo, "x " + terrain.Combo.ToString(), new Vector2(275, decalage + 354), Color.Gold);

                #region IF show le combo ou le malus
                // The combo bar is 96 pixels long at TEMPSCOMBO, drawn only while the multiplier
                // is above 1.
                if (terrain.Combo > 1)
                {
                    float tempRestant = (float)terrain.TempsCombo / TEMPSCOMBO;
                    spriteBatch.Draw(BarreCombo, new Vector2(110, 0), Color.White);
                    spriteBatch.Draw(BarreComboActif, new Vector2(112, 2), new Rectangle(0, 0, (int)(96 * tempRestant), 4), Color.White);
                }
                if (perso.TempsMalus > 0)
                {
                    // The malus bar's full length depends on player 1's difficulty: 600 ticks
                    // normally, 1200 at difficulty 1 and 300 at difficulty 3.
                    int A = 10 * 60;
                    if (terrain.perso1.Difficultes == 1)
                        A = 20 * 60;
                    else if (terrain.perso1.Difficultes == 3)
                        A = 5 * 60;

                    float tempRestant = (float)perso.TempsMalus / A;
                    spriteBatch.Draw(BarreMalus, new Vector2(110, 8), Color.White);
                    spriteBatch.Draw(BarreMalusActif, new Vector2(112, 10), new Rectangle(0, 0, (int)(96 * tempRestant), 4), Color.White);
                }
                #endregion
            }
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            int EcranAffichNBrMonstre = 0;
            // On player 2's own selection screens (menus 5 or 32 with joueur 2, and menu 19) only
            // the second view is drawn. TempsDeJeu advances only on frames with no menu.
            if (MenuOn)
            {
                if ((menu.joueur == 2 && (menu.type == 5 || menu.type == 32)) || menu.type == 19)
                    EcranAffichNBrMonstre = 2;
            }
            else
                terrain.perso1.TempsDeJeu++;
            // The time-stop bonus advances once per drawn frame while TempsArret is positive.
            if (terrain.TempsArret > 0)
                terrain.BonusArretTemps();

            if (EcranAffichNBrMonstre != 2)
            {
                #region Premier ecran
                // Later draws cover earlier ones. Player 2 is drawn before player 1 here, so
                // player 1 is on top in their own view.
                GraphicsDevice.Viewport = viewport1;

                spriteBatch.Begin();
                // The camera follows player 1, and posScreenX is reset to 0 afterwards.
                terrain.DeplacementScreen(terrain.perso1);
                terrain.posScreenX = 0;
                terrain.DrawLvl(spriteBatch, 1);
                if (terrain.perso1.Boussole && !terrain.perso1.MalusDisparition)
                    terrain.Boussole(terrain.perso1, spriteBatch);
                terrain.DrawBonus(spriteBatch);
                terrain.DrawItemStatic(spriteBatch);
                terrain.DrawMonstre(spriteBatch, terrain.perso1.MalusDisparition);
                terrain.DrawFlamme(spriteBatch);
                if (terrain.Mode2Gamer)
                    terrain.DrawPerso(spriteBatch, terrain.perso2);
                terrain.DrawPerso(spriteBatch, terrain.perso1);
                terrain.DrawLuciole(spriteBatch);
                if (terrain.perso1.Carte && !terrain.perso1.MalusDisparition)
                {
                    if (terrain.perso1.tempsAvantMap == 0)
                    {
                        terrain.BonusMapMaxi(terrain.perso1, spriteBatch);
                        terrain.BonusMapMaxi(terrain.perso1, spriteBatch);
                    }
                    else
                        terrain.BonusMap(terrain.perso1, spriteBatch);
                }
                terrain.DrawTexteAnime(spriteBatch);
                ViePerso(terrain.perso1);
                if (!MenuOn && !terrain.perso1.MalusDisparition)
                    terrain.DrawIcone(spriteBatch, 1);
                if (MenuOn)
                {
                    // Between levels and in the in-game menu, the HUD stays visible under the
                    // menu.
                    if (menu.type == 1 || menu.type == 2)
                        DrawInfo(terrain.perso1);
                    menu.DrawMenu(spriteBatch);
                    if (menu.type == 3)
                        spriteBatch.DrawString(PoliceInfo, VersionJeu, new Vector2(5, 354), Color.Gray);
                }
                else
                {
                    DrawInfo(terrain.perso1);
                    terrain.DrawItemNonStatic(spriteBatch, 1);
                }

                // The opening covers the world and menu. tempsOpening counts draw calls here, and
                // Update waits for it to reach 300.
                if (tempsOpening < 300)
                {
                    DrawOpenig();
                    tempsOpening++;
                }
                if (!MenuOn)
                terrain.DrawEventImage(spriteBatch, 1);
                if (terrain.AffichageFPS)
                    DrawFPS();
                terrain.DrawCine(spriteBatch);

                terrain.DialogueDraw(spriteBatch);
                spriteBatch.End();
                #endregion
            }

            // && binds before ||, so the second view is drawn during two-player play with no menu,
            // or whenever player 2's selection screen is active.
            if (terrain.Mode2Gamer && !MenuOn || EcranAffichNBrMonstre == 2)
            {
                #region Second ecran
                GraphicsDevice.Viewport = viewport2;

                spriteBatch.Begin();
                terrain.DeplacementScreen(terrain.perso2);
                terrain.posScreenX = 0;
                terrain.DrawLvl(spriteBatch, 2);
                if (terrain.perso2.Boussole && !terrain.perso2.MalusDisparition)
                    terrain.Boussole(terrain.perso2, spriteBatch);
                terrain.DrawBonus(spriteBatch);
                terrain.DrawItemStatic(spriteBatch);
                terrain.DrawMonstre(spriteBatch, terrain.perso2.MalusDisparition);
                terrain.DrawFlamme(spriteBatch);

                // Player 2 is drawn last here, so they are on top in their own view.
                terrain.DrawPerso(spriteBatch, terrain.perso1);
                terrain.DrawPerso(spriteBatch, terrain.perso2);
                terrain.DrawLuciole(spriteBatch);
                if (terrain.perso2.Carte && !terrain.perso2.MalusDisparition)
                {
                    if (terrain.perso2.tempsAvantMap == 0)
                    {
                        terrain.BonusMapMaxi(terrain.perso2, spriteBatch);
                        terrain.BonusMapMaxi(terrain.perso2, spriteBatch);
                    }
                    else
                        terrain.BonusMap(terrain.perso2, spriteBatch);
                }
                terrain.DrawTexteAnime(spriteBatch);
                ViePerso(terrain.perso2);
                if (!MenuOn && !terrain.perso2.MalusDisparition)
                    terrain.DrawIcone(spriteBatch, 2);
                if (MenuOn)
                    menu.DrawMenu(spriteBatch);
                else
                    DrawInfo(terrain.perso2);
                if (!MenuOn)
                    terrain.DrawEventImage(spriteBatch, 2);
                terrain.DrawItemNonStatic(spriteBatch, 2);
                terrain.DrawCine(spriteBatch);
                terrain.DialogueDraw(spriteBatch);
                spriteBatch.End();
                #endregion
            }

            base.Draw(gameTime);
        }
        #endregion
    }
}
