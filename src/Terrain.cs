using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Diagnostics;

namespace BomberMaze
{
    /// <summary>
    /// All game state lives in instance fields (grid, both players, every pool and timer), so any
    /// method may change state another one reads later in the same frame; most pools are created by
    /// ChargementLvl, while dialogues, the save-slot arrays and the key maps are created by the
    /// constructor.
    /// </summary>
    class Terrain
    {
        /// <summary>
        /// CLASS QUI GERE L'ENSEMBLES DES FONCTIONS DU JEU 
        /// </summary>

        //Variable Content
        private ContentManager Content;

        //Variable de données
        private BinaryFormatter serializer = new BinaryFormatter();

        //Variable de texture
        private Texture2D ImageBonusTemp, PixelCarte, PixelCarteMaxi, ImageBoussole, TextureLvl, Sol;
        
        #region variables de gameplay
        //variable de gameplay
        public int TempsCombo, Combo, TempsCercle, TempsArret, TempsApparBonus;
        /// <summary>
        /// Chance out of 10 that a destroyed breakable block drops a bonus: rnd.Next(10) returns 0
        /// to 9, so draws 0 to 3 pass and the chance is 40%.
        /// </summary>
        public const int PROBATOMBEBONUS = 4;
        /// <summary>
        /// Percentage, tested against rnd.Next(100), that a white pixel of the level image becomes
        /// a breakable block (cell 5); 20 accepts draws 0 to 19, roughly one white cell in five.
        /// </summary>
        public const int PROBABLOC = 20;
        /// <summary>
        /// Wait before the first random bonus of a duel level (3000 updates); after that
        /// UpdateBonus spawns one every 600 updates.
        /// </summary>
        private const int TEMPSAPPBONUSDEFI = 30 * 100;
        /// <summary>
        /// Length of the dash counted down by Acceleration in TouchePerso: 800 updates during which
        /// the player keeps moving and monster contact hurts the monster instead of the player.
        /// </summary>
        public const int TEMPSMAXACC = 80 * 10;  
        /// <summary>
        /// NewLvl is raised here when a living player stands on the open exit with no monster left
        /// (or through the R+T chord) and is never cleared in this class; NewPartie is only
        /// initialised here.
        /// </summary>
        public bool NewPartie, NewLvl;
        /// <summary>
        /// World and level indices. Both sit at -1 before a run and are pre-incremented by
        /// NouveauMonde and NouveauNiveau; Monde picks the tile row in Sol, the level image path
        /// and the score multipliers, and world 20 is the ending.
        /// </summary>
        public int Monde, Lvl;
        /// <summary>
        /// nbrMonstre is how many monster slots the loops scan (the length of monstres after
        /// ChargementLvl, grown when type 8 releases monsters); MonstreEnVie is the live count, and
        /// the exit opens when it reaches 0.
        /// </summary>
        public int nbrMonstre, MonstreEnVie;
        /// <summary>
        /// Two-player switch: selects the key maps in TouchePerso, shows the partner on the minimap
        /// and compass, removes the camera's 8-pixel step limit and changes the gold multiplier in
        /// Score.
        /// </summary>
        public bool Mode2Gamer = false;
        /// <summary>
        /// Extra offset added to world-space drawing on top of the XEcran/YEcran camera and the
        /// shake offset.
        /// </summary>
        public int posScreenX = 0, posScreenY = 0;
        public bool Pause;
        /// <summary>
        /// Settings mirrored into global by SaveGlobal and read back by LoadGlobal; the
        /// constructor's defaults only apply when no progression file exists.
        /// </summary>
        public bool MusiqueOn, SonOn, FullScreenOn, AffichageFPS;
        /// <summary>
        /// Both players exist once NouvellePartie has run, even in one-player games, because many
        /// methods read perso2 unconditionally, such as Math.Max(perso1.bostAtk, perso2.bostAtk) in
        /// monster damage.
        /// </summary>
        public Perso perso1, perso2;
        private KeyboardState _keyboardState;
        /// <summary>
        /// While true MouvementMonstre moves no monster. Set by the time-stop bonuses and by the
        /// time and possession powers; cleared when BonusArretTemps reaches 0, when the type 8
        /// monster's release ends, and on every level load.
        /// </summary>
        bool TempsEstArrete = false;
        /// <summary>
        /// 0 when no power is pending, otherwise the player (1 or 2) whose crystals NewPower has
        /// just spent; the next TouchePerso call for that player runs ActivationPower and resets
        /// it, so the effect lands after the payment and its ring animation have started.
        /// </summary>
        private int PersoPower;
        /// <summary>
        /// TempsTramblard and TempsTrouNoir are the remaining steps of the quake and black-hole
        /// powers; tempsTranblement is the current screen-shake step, set to 8 and run down by
        /// TranblementUpdata.
        /// </summary>
        private int TempsTramblard, tempsTranblement, TempsTrouNoir;
        /// <summary>
        /// modFun is the free mode: SuccesVerification does nothing, kills and bonuses give no
        /// experience, and NouveauNiveau copies it into each Perso.modeFun, which keeps the run out
        /// of the best scores and makes worlds wrap.
        /// </summary>
        public bool CinematiqueEncour, FinCine, modFun = false;
        /// <summary>
        /// Cinematic currently playing, or null; CineUpdate advances, chains or ends it.
        /// </summary>
        private Cinematique cinema;
        /// <summary>
        /// Best-score table whose seven entries NewScore maintains; loaded from File0 and written
        /// by SaveScore.
        /// </summary>
        public SaveBestScore bestScore;
        /// <summary>
        /// Persistent progression: successes, unlocked worlds, experience level, PC points and
        /// display options; LoadGlobal replaces the whole object.
        /// </summary>
        public Global global;
        /// <summary>
        /// Duel mode: no monsters, a random world and level each round, bonuses spawning on a
        /// timer, and many powers aimed at the other player.
        /// </summary>
        public bool modeDefi = false;
        #endregion

        #region Variable diverse
        //variable diverse
        public const int TEMPSCOMBO = 10 * 60;//temps entre chaque combo
        private const int NBRMAXBONUS = 60;
        /// <summary>
        /// Flame pool of 400 slots; Explosion and the area powers take one slot per burning cell.
        /// </summary>
        private const int NBRMAXFLAMME = 20 * 20;
        private const int NBRMAXBOMBE = 40;
        private const int NBRMAXEVENTIMAGE = 30;
        /// <summary>
        /// Pixels on either axis beyond which Boussole draws an arrow toward a target.
        /// </summary>
        private const int DISTANCEBOUSSOLE = 165;
        private const int NBRMAXANIME = 20;
        private const int TAILLE = 32 * 4 + 16;
        private const int NBRMAXLUCIOLE = 21;
        private const int NBRMAXITEM = 40;
        private const int NBRMAXTXTANIME = 40;
        private const int NBRMAXDIALOGUE = 10;
        private const int NBRMAXICONEBONUSTEMP = 15;
        /// <summary>
        /// Sound player; NouvelleMusique loads effects and tracks through it with the current
        /// world, level and sound setting.
        /// </summary>
        public Son muz;
        /// <summary>
        /// Weighted pick tables: each value appears as many times as its weight, and TypeBonus and
        /// TypeItem draw a uniform index, so a value's chance is its count divided by the table
        /// length. ChargementLvl fills them according to difficulty.
        /// </summary>
        private int[] ProbaBonus, ProbaItems;
        /// <summary>
        /// Icon grid indexed [slot, player - 1]: 0 means empty, any other value is an icon index
        /// plus one, packed from slot 0 by IconeTempUpdate.
        /// </summary>
        private int[,] IconeBonusTemps;
        /// <summary>
        /// Ten dialogue slots; a new line takes the first free one and DialogueUpdate releases the
        /// next waiting line when one leaves.
        /// </summary>
        private Dialogue[] dialogues;
        #endregion

        #region Classes
        //Variables des différentes classes utilisées
        private Item[] items;
        /// <summary>
        /// Key maps: touche0 for a lone player, touche1 and touche2 for players 1 and 2 in
        /// two-player mode; each is replaced by its Configuration file when one exists.
        /// </summary>
        public Touche touche0, touche1, touche2;
        private Random rnd;
        private TexteAnime[] texteAnimes;
        private Luciole[] lucioles;
        /// <summary>
        /// Pixels of TextureLvl in row-major order, one colour per grid cell; cell (i, j) is at
        /// index i + j × TAILLEMATRICE.
        /// </summary>
        private Color[] ImageLvl;
        /// <summary>
        /// Bomb pool; a bomb's cell holds 3 while a player still overlaps it and 4 once every
        /// player has stepped off.
        /// </summary>
        private Bombe[] bombes;
        private String texte;
        /// <summary>
        /// Six slots per player save file; null marks an empty slot, which is stored on disk as a
        /// record with score 0.
        /// </summary>
        public Sauvegarde[] sauvegarde1, sauvegarde2;
        /// <summary>
        /// On-screen message images; each has a queue position (fileAttente), and only position 0
        /// is ticked and drawn.
        /// </summary>
        private EventImage[] EvImage;
        private Flamme[] flammes;
        private Bonus[] bonus;
        /// <summary>
        /// Monster slots; a dead monster's slot becomes null, and the type 8 monster's release
        /// fills null slots again.
        /// </summary>
        private Monstre[] monstres;
        private Animation[] Animes;
        #endregion
        
        #region Variables diverses
        //Matrice du jeu qui sera le tableau de base
        private int[,] Matrice;
        /// <summary>
        /// XEcran/YEcran are the camera's top-left in world pixels, reset to 176 each level and
        /// moved by DeplacementScreen; XTranblement is the horizontal shake offset; Xsortie/Ysortie
        /// are the exit cell, taken from the blue pixel of the level image.
        /// </summary>
        private int XEcran, YEcran, XTranblement, Xsortie, Ysortie;
        /// <summary>
        /// Updates DefinirTouche still waits before accepting another key; set to 5 after each
        /// assignment.
        /// </summary>
        public int tempsDefinirTouche;
        /// <summary>
        /// Shared by DefinirTouche and Entertexte: once a key is taken it stays true until an
        /// update with no key down, so a held key registers only once.
        /// </summary>
        private bool toucheEnfoncee;
        #endregion

        #region Load
        /// <summary>
        /// Sets defaults, creates the key maps and sound player, loads the HUD textures, then
        /// overrides the defaults from each file found under Sauvegarde; the level pools stay null
        /// until ChargementLvl.
        /// </summary>
        public Terrain(ContentManager Content)
        {
            this.Content = Content;
            toucheEnfoncee = false;
            touche0 = new Touche(0);
            touche1 = new Touche(1);
            touche2 = new Touche(2);
            global = new Global();
            MusiqueOn = true;
            SonOn = true;
            FullScreenOn = false;
            texte = "";
            IconeBonusTemps = new int[NBRMAXICONEBONUSTEMP, 2];
            dialogues = new Dialogue[NBRMAXDIALOGUE];
            // Six slots per player; they stay all null when the save file is missing.
            sauvegarde1 = new Sauvegarde[6];
            sauvegarde2 = new Sauvegarde[6];
            muz = new Son(Content);
            bestScore = new SaveBestScore();
            //-------------------
            rnd = new Random();
            Pause = false;
            NewPartie = false;
            modFun = false;

            // Bonus icons in a 10-column sheet of 32-pixel cells, the 3- and 9-pixel minimap
            // strips, and the compass arrow.
            ImageBonusTemp = Content.Load<Texture2D>("Global/IconeBonusTemp");
            PixelCarte = Content.Load<Texture2D>("Global/PixelCarte");
            PixelCarteMaxi = Content.Load<Texture2D>("Global/PixelCarteMaxi");
            ImageBoussole = Content.Load<Texture2D>("Global/Boussole");

            //Définition du fichier de SAUVEGARDE
            #region Sauvegarde des saves
            if (!Directory.Exists("Sauvegarde"))
                Directory.CreateDirectory("Sauvegarde");
            // One stream variable reused for every optional file; each stream is closed right
            // after it is read.
            FileStream fic;
            //Save1
            if (LoadFileReadMode("Sauvegarde/File1", out fic))
            {
                // The file holds six Sauvegarde records back to back in the order Sauver writes
                // them, so exactly six are read.
                for (int i = 0; i < 6; i++)
                {
                    Sauvegarde S = null;
                    BinaryFormatter serializer1 = new BinaryFormatter();

                    S = (Sauvegarde)serializer1.Deserialize(fic);
                    sauvegarde1[i] = S;
                    // A record with score 0 is what Sauver writes for an empty slot, so it becomes
                    // null here. A stored difficulty of 0 is read as 2, the value ChargementLvl
                    // pairs with the normal bonus and item tables; player 2's records get no such
                    // adjustment.
                    if (sauvegarde1[i].score == 0)
                        sauvegarde1[i] = null;
                    else
                        if (sauvegarde1[i].Difficultes == 0)
                            sauvegarde1[i].Difficultes = 2;

                }
                fic.Close();
            }
            //Save 2
            if (LoadFileReadMode("Sauvegarde/File2", out fic))
            {
                // Player 2's file, same six-record layout.
                for (int i = 0; i < 6; i++)
                {
                    Sauvegarde S = null;
                    BinaryFormatter serializer2 = new BinaryFormatter();

                    S = (Sauvegarde)serializer2.Deserialize(fic);
                    sauvegarde2[i] = S;
                    if (sauvegarde2[i].score == 0)
                        sauvegarde2[i] = null;
                }
                fic.Close();
            }
            //Best score
            if (LoadFileReadMode("Sauvegarde/File0", out fic))
            {
                // The stored table replaces the empty SaveBestScore created above.
                LoadScore(fic);
                fic.Close();
            }
            //Configuration des touches
            if (LoadFileReadMode("Sauvegarde/Configuration0", out fic))
            {
                // Each Configuration file, when present, replaces the default key map through the
                // out parameter.
                LoadTouche(fic, out touche0);
                fic.Close();
            }
            if (LoadFileReadMode("Sauvegarde/Configuration1", out fic))
            {
                LoadTouche(fic, out touche1);
                fic.Close();
            }
            if (LoadFileReadMode("Sauvegarde/Configuration2", out fic))
            {
                LoadTouche(fic, out touche2);
                fic.Close();
            }
            //global.success
            if (LoadFileReadMode("Sauvegarde/Progression", out fic))
            {
                // LoadGlobal replaces global and copies its sound, music, screen, FPS and language
                // settings into this class.
                LoadGlobal(fic);
                // A deserialized Global may carry no success array; allocating
                // Principal.NBRMAXSUCCES entries keeps UpSucces indexing valid.
                if (global.ListeSucces == null)
                    global.ListeSucces = new long[Principal.NBRMAXSUCCES];
                fic.Close();
            }
            #endregion
        }
        #endregion

        #region Screen
        /// <summary>
        /// Stores the text in the first free of the 40 slots; when all are in use the text is
        /// dropped. temps is passed to TexteAnime unchanged. texteAnimes is created by
        /// ChargementLvl, so a level must have loaded first.
        /// </summary>
        public void NewTexteAnime(int x, int y, String texte, int temps = 60)
        {
            /// <summary>
            /// Permet d'initialiser un texte animé
            /// </summary>
            bool TxtNoCreeX = false;
            // The flag stops the scan from filling every later free slot with the same text.
            for (int i = 0; i < NBRMAXTXTANIME; i++)
            {
                if (texteAnimes[i] == null && TxtNoCreeX == false)
                {
                    texteAnimes[i] = new TexteAnime(x, y, texte, Content, temps);
                    TxtNoCreeX = true;
                }
            }
        }
        public void TexteAnimeUpdate()
        {
            /// <summary>
            /// Mets à jour les textes anims
            /// </summary>
            for (int i = 0; i < NBRMAXTXTANIME; i++)
            {
                // A text whose UpDate returns true has finished, and its slot is freed for reuse.
                if (texteAnimes[i] != null)
                    if (texteAnimes[i].UpDate() == true)
                        texteAnimes[i] = null;
            }
        }
        /// <summary>
        /// Drawn relative to the camera only, without the posScreen or shake offsets used for the
        /// world.
        /// </summary>
        public void DrawTexteAnime(SpriteBatch spriteBatch)
        {
            /// <summary>
            /// Affiche les textes animés
            /// </summary>

            for (int i = 0; i < NBRMAXTXTANIME; i++)
                if (texteAnimes[i] != null)
                    texteAnimes[i].Draw(XEcran, YEcran, spriteBatch);
        }
        /// <summary>
        /// Maps a request id to a Cinematique type and its actors: 0 intro, 1 and 2 the one- and
        /// two-player openings, 3 and 4 the end of a world for one and two players. For 3 and 4,
        /// types 3 and 5 are used while Monde is below the unlocked maximum, otherwise types 4 and
        /// 6 bring in speaker Monde + 2; for example Monde 5 with MondeMax 5 gives type 4 with
        /// speaker 7. Any other id leaves cinema unchanged.
        /// </summary>
        public void NewCinematique(int id)
        {
            /// <summary>
            /// Créer une Cinématique
            /// </summary>
            switch (id)
            {
                case 0:
                    cinema = new Cinematique(0, -1, -1, -1, Content, SonOn);
                    break;
                case 1:
                    cinema = new Cinematique(1, perso1.TypePerso, -1, -1, Content, SonOn);
                    break;
                case 2:
                    cinema = new Cinematique(2, perso1.TypePerso, perso2.TypePerso, -1, Content, SonOn);
                    break;
                case 3:
                    if (Monde < global.MondeMax)
                        cinema = new Cinematique(3, perso1.TypePerso, -1, -1, Content, SonOn);
                    else
                        cinema = new Cinematique(4, perso1.TypePerso, -1, Monde + 2, Content, SonOn);
                    break;
                case 4:
                    if (Monde < global.MondeMaxMulti)
                        cinema = new Cinematique(5, perso1.TypePerso, perso2.TypePerso, -1, Content, SonOn);
                    else
                        cinema = new Cinematique(6, perso1.TypePerso, perso2.TypePerso, Monde + 2, Content, SonOn);
                    break;
            }
            // Any running cinematic, including one left from before, marks the cinematic state and
            // restarts the music, which GestionMusique then picks as the cinematic track when
            // playback is stopped.
            if (cinema != null)
            {
                CinematiqueEncour = true;
                StopMuz();
                GestionMusique(false);
            }
        }
        /// <summary>
        /// Advances the cinematic one step and turns the message number it returns into a dialogue.
        /// Escape or pad B ends it early; perso1.temps serves as a 20-update guard so one press is
        /// not read twice, which also means perso1 has to exist during cinematics.
        /// </summary>
        public void CineUpdate()
        {
            /// <summary>
            /// Mise à jour de la cinématique
            /// </summary>
            if (cinema != null)
            {
                //On Update les message des joueurs
                _keyboardState = Keyboard.GetState();
                Keys[] keys = _keyboardState.GetPressedKeys();

                //On Update la cinématique
                int Mess = cinema.Update();

                if ((_keyboardState.IsKeyDown(Keys.Escape) || GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed) && perso1.temps == 0)
                {
                    //On efface les dialogues
                    for (int i = 0; i < NBRMAXDIALOGUE; i++)
                        dialogues[i] = null;

                    //on Passe le message
                    cinema.Avencement = -1;
                    // The guard counts down on the following updates, one per call, until another
                    // skip is allowed.
                    perso1.temps = 20;
                }
                else
                    if (perso1.temps > 0)
                        perso1.temps--;
                    

                //on Détecte si le message est finni 
                if (cinema.Avencement == -1)
                {
                    // A finished cinematic either chains into the one IDNouvelleCine picks or ends
                    // the sequence, raising FinCine for the caller and switching the music back.
                    int idCinema = IDNouvelleCine();
                    if (idCinema != 0)
                    {
                        NewCinematique(idCinema);
                    }
                    else
                    {
                        CinematiqueEncour = false;
                        cinema = null;
                        FinCine = true;
                        StopMuz();
                        GestionMusique(false);
                    }
                }
                else
                    if (Mess != 0)
                        NewMessageCine(cinema.type, Mess);
            }
        }
        /// <summary>
        /// Only the intro (type 0) chains, and only when global.CinOpen is set: to the one-player
        /// opening (1) or the two-player one (2). Every other type returns 0, which ends the
        /// sequence.
        /// </summary>
        private int IDNouvelleCine()
        {
            /// <summary>
            /// Permet de savoir qu'elle cinématique on va devoir lancer
            /// </summary>
            int idCine = 0;

            switch (cinema.type)
            {
                case 0:
                    if (global.CinOpen)
                        if (Mode2Gamer == false)
                            idCine = 1;
                        else
                            idCine = 2;
                    break;
            }

            return idCine;
        }
        /// <summary>
        /// Turns a cinematic message number into a dialogue. Type 0 uses speaker 24 with the
        /// message index shifted to start at 0; types 1 and 2 use the players' characters; types 4
        /// and 6 alternate perso1 and speaker Monde + 2 over five messages about world Monde. Types
        /// 3 and 5 produce no dialogue.
        /// </summary>
        private void NewMessageCine(int idcinema, int idmessage)
        {
            /// <summary>
            /// Lance un nouveau dialogue
            /// </summary>
            switch (idcinema)
            {
                case 0:
                    DialogueCree(24, 2, 0, idmessage - 1);
                    break;
                case 1:
                    if (idmessage == 1)
                        DialogueCree(perso1.TypePerso, 0);
                    if (idmessage == 2)
                        DialogueCree(perso1.TypePerso, 1, perso1.TypePerso);
                    break;
                case 2:
                    if (idmessage == 1)
                        DialogueCree(perso1.TypePerso, 0, perso1.TypePerso);
                    if (idmessage == 2)
                        DialogueCree(perso2.TypePerso, 1, perso2.TypePerso);
                    if (idmessage == 3)
                        DialogueCree(perso1.TypePerso, 1, perso1.TypePerso);
                    break;
                case 4:
                case 6:
                    if (idmessage == 1)
                        DialogueCree(perso1.TypePerso, 3, Monde);
                    if (idmessage == 2)
                        DialogueCree(perso1.TypePerso, 3, Monde, 1);
                    if (idmessage == 3)
                        DialogueCree(Monde + 2, 3, Monde, 2);
                    if (idmessage == 4)
                        DialogueCree(perso1.TypePerso, 3, Monde, 3);
                    if (idmessage == 5)
                        DialogueCree(Monde + 2, 3, Monde, 4);
                    break;
            }
        }
        public void DrawCine(SpriteBatch spriteBatch)
        {
            /// <summary>
            /// Affichage de la cinématique
            /// </summary>
            if (cinema != null)
                cinema.Draw(spriteBatch);
        }
        /// <summary>
        /// Places the line in the first free of the ten slots; when all are full the line is lost.
        /// The third Dialogue argument is false only for slot 0, so the first line of a sequence is
        /// built differently from the lines queued behind it.
        /// </summary>
        public void DialogueCree(int idperso, int type1 = 0, int type2 = 0, int type3 = 0)
        {
            /// <summary>
            /// Créer un dialogue
            /// </summary>
            bool DialogueCree = false;

            for (int i = 0; i < NBRMAXDIALOGUE; i++)
                if (dialogues[i] == null && DialogueCree == false)
                {
                    if (i == 0)
                        dialogues[i] = new Dialogue(idperso, type1, false, Content, type2, type3);
                    else
                        dialogues[i] = new Dialogue(idperso, type1, true, Content, type2, type3);
                    DialogueCree = true;
                }
        }
        /// <summary>
        /// Updates every dialogue, then frees finished ones: a line in phase 2 whose next slot
        /// holds a line from the same speaker is dropped at once, and any line in phase 3 is
        /// dropped. If anything was freed, the first waiting line is released; after a same-speaker
        /// hand-off it is also forced to phase 1 and ForceHaut so it takes the dropped line's
        /// place.
        /// </summary>
        public void DialogueUpdate()
        {
            /// <summary>
            /// Mets à jour les dialogues
            /// </summary>
            bool disparition = false,
                dispaW = false;

            for (int i = 0; i < NBRMAXDIALOGUE; i++)
            {
                if (dialogues[i] != null)
                {
                    dialogues[i].Update();

                    // The look-ahead to slot i + 1 only runs when that slot exists.
                    if (i + 1 < NBRMAXDIALOGUE)
                    {
                        if (dialogues[i].phase == 2 && dialogues[i + 1] != null)
                            if (dialogues[i].idPerso == dialogues[i + 1].idPerso)
                            {
                                dispaW = true;
                                dialogues[i] = null;
                                disparition = true;
                            }
                    }
                    if (dialogues[i] != null)
                        if (dialogues[i].phase == 3)
                        {
                            dispaW = true;
                            // A normal phase-3 ending clears the hand-off flag, so when both
                            // happen in one pass the last one scanned decides how the next line
                            // enters.
                            disparition = false;
                            dialogues[i] = null;
                        }
                }
            }
            if (dispaW)
            {
                int nbr = 0;
                bool met = false;
                // Only the first waiting line is released per update; the others wait for a later
                // removal.
                while (met == false && nbr < NBRMAXDIALOGUE)
                {

                    if (dialogues[nbr] != null)
                        if (dialogues[nbr].EnAttante == true)
                        {
                            dialogues[nbr].EnAttante = false;
                            if (disparition)
                            {
                                dialogues[nbr].phase = 1;
                                dialogues[nbr].ForceHaut();
                            }
                            dialogues[nbr].EnMonvement();
                            met = true;
                        }
                    nbr++;
                }
            }
        }
        /// <summary>
        /// Waiting lines are kept but not drawn until DialogueUpdate releases them.
        /// </summary>
        public void DialogueDraw(SpriteBatch spriteBatch)
        {
            /// <summary>
            /// Affiche les dialogues
            /// </summary>
            for (int i = 0; i < NBRMAXDIALOGUE; i++)
                if (dialogues[i] != null)
                    if (dialogues[i].EnAttante == false)
                        dialogues[i].Draw(spriteBatch);
        }
        #endregion
            
        #region Image event
        /// <summary>
        /// Finds the first free of the 30 slots. The scan stops at index 29, and if that slot is
        /// also taken every slot is full, so slot 0 is overwritten; for example slots 0 to 29 all
        /// used leave fichmax 29, not free, and the new image replaces slot 0. This overload
        /// registers the image for player 0.
        /// </summary>
        public void NewEventImage(int x, int y, int tempsAff, int Type, int nbr)
        {
            /// <summary>
            /// Permet d'initialiser un message de textImage
            /// </summary>
            //on compte le nbr de fichier d'attent
            int fichmax = 0;
            for (fichmax = 0; fichmax < NBRMAXEVENTIMAGE - 1 && EvImage[fichmax] != null; fichmax++) ;

            //On cherche une case dispo
            if (EvImage[fichmax] == null)
                CreeEventImage(fichmax, x, y, tempsAff, Type, 0);
            else
            {
                fichmax = 0;
                CreeEventImage(fichmax, x, y, tempsAff, Type, 0);
            }

            // nbr is set after construction, so it plays no part in the queue decision.
            EvImage[fichmax].nbr = nbr;
        }
        /// <summary>
        /// Same slot search for a message tied to player joueur (1 or 2), which CreeEventImage uses
        /// to build that player's queue.
        /// </summary>
        public void NewEventImage(int x, int y, int tempsAff, int Type, int nbr, int joueur)
        {
            /// <summary>
            /// Permet d'initialiser un message de textImage
            /// </summary>
            //on compte le nbr de fichier d'attent
            int fichmax = 0;
            for (fichmax = 0; fichmax < NBRMAXEVENTIMAGE - 1 && EvImage[fichmax] != null; fichmax++) ;

            //On cherche une case dispo
            if (EvImage[fichmax] == null)
                CreeEventImage(fichmax, x, y, tempsAff, Type, joueur);
            else
            {
                fichmax = 0;
                CreeEventImage(fichmax, x, y, tempsAff, Type, joueur);
            }

            EvImage[fichmax].nbr = nbr;
        }
        /// <summary>
        /// Ticks only images at queue position 0: their display time runs down, and tempPhase times
        /// the current phase, moving phase 0 to 1 when it expires. With 20 updates left the image
        /// enters phase 2 for its last 20 updates and the queue of its kind moves forward at once,
        /// so the next image starts while this one leaves. Queued images do not tick; an image is
        /// freed when its time reaches 0.
        /// </summary>
        public void UpdateEventImage()
        {
            /// <summary>
            /// Mets à jour les message Event Image
            /// </summary>
            for (int i = 0; i < NBRMAXEVENTIMAGE; i++)
            {
                EventImage EvIm = EvImage[i];
                if (EvIm != null)
                {
                    if (EvIm.fileAttente == 0)
                    {
                        // EvIm and EvImage[i] refer to the same object, so changes through either
                        // name act on the same image.
                        EvImage[i].TempsAff--;

                        if (EvIm.tempPhase > 0)
                        {
                            EvImage[i].tempPhase--;
                            if (EvIm.tempPhase == 0 && EvIm.Phase == 0)
                                EvIm.Phase = 1;
                        }

                        // 20 is both the start of the exit phase and its length, so phase 2 ends
                        // exactly when the image is removed.
                        if (EvIm.TempsAff == 20)
                        {
                            EvIm.tempPhase = 20;
                            EvIm.Phase = 2;
                            FileAttMoins(EvImage[i].Type);
                        }
                    }
                    if (EvIm.TempsAff == 0)
                        EvImage[i] = null;
                }
            }
        }
        /// <summary>
        /// Types 4 and 5 share one queue, so both kinds of bonus message wait for each other
        /// instead of overlapping.
        /// </summary>
        private bool EventImageComparType(int type1, int type2)
        {
            /// <summary>
            /// Permet de comparé les types des eventImage
            /// </summary>
            bool oui = false;
            if (type1 == type2)
                oui = true;

            if ((type1 == 4 && type2 == 5) || (type1 == 5 && type2 == 4))
                oui = true;

            return oui;
        }
        /// <summary>
        /// Queue position is one more than the highest position among existing images of the same
        /// kind that belong to this player or to player 0 and are not already leaving (phase 2).
        /// Example: two such images at positions 0 and 1 give the new one position 2; with none the
        /// new image shows at once.
        /// </summary>
        private void CreeEventImage(int id, int x, int y, int tempsAff, int Type, int joueur)
        {
            /// <summary>
            /// Initialise EventImage
            /// </summary>
            int fileAtt = 0;
            for (int i = 0; i < NBRMAXEVENTIMAGE; i++)
            {
                if (EvImage[i] != null)
                    if ((EvImage[i].fileAttente + 1 > fileAtt) && (EvImage[i].joueur == joueur || EvImage[i].joueur == 0) && EvImage[i].Phase != 2)
                        if (EventImageComparType(EvImage[i].Type, Type))
                            fileAtt = EvImage[i].fileAttente + 1;
            }

            EvImage[id] = new EventImage(x, y, tempsAff, Type, Content, joueur);
            EvImage[id].fileAttente = fileAtt;
        }
        /// <summary>
        /// Ticks every image once before drawing, so images advance one step each time this method
        /// runs. Only images at queue position 0 are drawn, and EventImage.Draw receives joueur.
        /// </summary>
        public void DrawEventImage(SpriteBatch spriteBatch, int joueur)
        {
            /// <summary>
            /// Permet d'afficher les message EventImage
            /// </summary>
            UpdateEventImage();
            for (int i = 0; i < NBRMAXEVENTIMAGE; i++)
            {
                if (EvImage[i] != null && EvImage[i].fileAttente == 0)
                    EvImage[i].Draw(spriteBatch,joueur);
            }
        }
        #endregion
        #region Take power
        /// <summary>
        /// Shows the pickup message for bonus type. Each type has a pixel count per language (table
        /// picked by global.LocalLangue) that is halved and subtracted from 160 to give x; 81 gives
        /// 120 with integer division. Types 1, 28 and 29 use image type 4 with nbr, which
        /// EffetBonus sets to puissance - 1; the others use type 5 with the bonus type. A type with
        /// no entry keeps 0 and starts at x 160.
        /// </summary>
        private void MessageBonus(int type, int nbr, Perso perso)
        {
            int nbrPixel = 0;
            int Joueur;
            // Display time of 180 updates, cut to 90 below when this player already has a bonus
            // message, so a burst of pickups moves through the queue faster.
            int tempSlide = 180;
            if (perso == perso1)
                Joueur = 1;
            else
                Joueur = 2;

            if (global.LocalLangue == 0)
                switch (type)
                {
                    case 0:
                        nbrPixel = 81; break;
                    case 1:
                        nbrPixel = 150; break;
                    case 2:
                        nbrPixel = 99; break;
                    case 3:
                        nbrPixel = 132; break;
                    case 4:
                        nbrPixel = 141; break;
                    case 5:
                        nbrPixel = 195; break;
                    case 6:
                        nbrPixel = 72; break;
                    case 7:
                        nbrPixel = 66; break;
                    case 8:
                        nbrPixel = 57; break;
                    case 9:
                        nbrPixel = 177; break;
                    case 10:
                        nbrPixel = 96; break;
                    case 11:
                        nbrPixel = 156; break;
                    case 12:
                        nbrPixel = 102; break;
                    case 13:
                        nbrPixel = 108; break;
                    case 14:
                        nbrPixel = 114; break;
                    case 15:
                        nbrPixel = 63; break;
                    case 16:
                        nbrPixel = 93; break;
                    case 17:
                        nbrPixel = 63; break;
                    case 18:
                        nbrPixel = 120; break;
                    case 20:
                        nbrPixel = 96 + 48; break;
                    case 21:
                        nbrPixel = 96; break;
                    case 22:
                        nbrPixel = 105; break;
                    case 23:
                        nbrPixel = 108; break;
                    case 24:
                        nbrPixel = 90; break;
                    case 25:
                        nbrPixel = 111; break;
                    case 26:
                        nbrPixel = 135; break;
                    case 27:
                        nbrPixel = 129; break;
                    case 28:
                        nbrPixel = 150; break;
                    case 29:
                        nbrPixel = 150; break;
                    case 30:
                        nbrPixel = 141; break;
                    case 31:
                        nbrPixel = 183; break;
                    case 32:
                        nbrPixel = 78; break;
                    case 33:
                        nbrPixel = 90; break;
                    case 34:
                        nbrPixel = 120; break;
                    case 35:
                        nbrPixel = 186; break;
                    case 36:
                        nbrPixel = 96 + 48; break;
                    case 37:
                        nbrPixel = 78; break;
                    case 38:
                        nbrPixel = 162; break;
                    case 39:
                        nbrPixel = 156; break;
                    case 40:
                        nbrPixel = 171; break;
                    case 41:
                        nbrPixel = 165; break;
                    case 42:
                        nbrPixel = 174; break;
                    case 43:
                        nbrPixel = 168; break;
                    case 44:
                        nbrPixel = 156; break;
                    case 45:
                        nbrPixel = 150; break;
                    case 46:
                        nbrPixel = 93; break;
                    case 47:
                        nbrPixel = 207; break;
                    case 48:
                        nbrPixel = 201; break;
                    case 49:
                        nbrPixel = 147; break;
                    case 50:
                        nbrPixel = 96 + 48; break;
                    case 51:
                        nbrPixel = 150; break;
                    case 52:
                        nbrPixel = 141; break;
                    case 53:
                        nbrPixel = 153; break;
                    case 54:
                        nbrPixel = 75; break;
                    case 55:
                        nbrPixel = 153; break;
                    case 56:
                        nbrPixel = 153; break;
                    case 57:
                        nbrPixel = 189; break;
                    case 58:
                        nbrPixel = 186; break;
                    case 59:
                        nbrPixel = 78; break;
                }
            else
                switch (type)
                {
                    case 0:
                        nbrPixel = 69; break;
                    case 1:
                        nbrPixel = 150; break;
                    case 2:
                        nbrPixel = 75; break;
                    case 3:
                        nbrPixel = 108; break;
                    case 4:
                        nbrPixel = 105; break;
                    case 5:
                        nbrPixel = 132; break;
                    case 6:
                        nbrPixel = 72; break;
                    case 7:
                        nbrPixel = 84; break;
                    case 8:
                        nbrPixel = 63; break;
                    case 9:
                        nbrPixel = 132; break;
                    case 10:
                        nbrPixel = 75; break;
                    case 11:
                        nbrPixel = 135; break;
                    case 12:
                        nbrPixel = 102; break;
                    case 13:
                        nbrPixel = 108; break;
                    case 14:
                        nbrPixel = 114; break;
                    case 15:
                        nbrPixel = 45; break;
                    case 16:
                        nbrPixel = 81; break;
                    case 17:
                        nbrPixel = 63; break;
                    case 18:
                        nbrPixel = 111; break;
                    case 20:
                        nbrPixel = 51; break;
                    case 21:
                        nbrPixel = 90; break;
                    case 22:
                        nbrPixel = 105; break;
                    case 23:
                        nbrPixel = 108; break;
                    case 24:
                        nbrPixel = 117; break;
                    case 25:
                        nbrPixel = 84; break;
                    case 26:
                        nbrPixel = 123; break;
                    case 27:
                        nbrPixel = 117; break;
                    case 28:
                        nbrPixel = 150; break;
                    case 29:
                        nbrPixel = 150; break;
                    case 30:
                        nbrPixel = 141; break;
                    case 31:
                        nbrPixel = 201; break;
                    case 32:
                        nbrPixel = 102; break;
                    case 33:
                        nbrPixel = 93; break;
                    case 34:
                        nbrPixel = 120; break;
                    case 35:
                        nbrPixel = 171; break;
                    case 36:
                        nbrPixel = 96 + 24; break;
                    case 37:
                        nbrPixel = 78; break;
                    case 38:
                        nbrPixel = 156; break;
                    case 39:
                        nbrPixel = 150; break;
                    case 40:
                        nbrPixel = 171; break;
                    case 41:
                        nbrPixel = 165; break;
                    case 42:
                        nbrPixel = 174; break;
                    case 43:
                        nbrPixel = 168; break;
                    case 44:
                        nbrPixel = 156; break;
                    case 45:
                        nbrPixel = 150; break;
                    case 46:
                        nbrPixel = 126; break;
                    case 47:
                        nbrPixel = 231; break;
                    case 48:
                        nbrPixel = 225; break;
                    case 49:
                        nbrPixel = 141; break;
                    case 50:
                        nbrPixel = 171; break;
                    case 51:
                        nbrPixel = 96 + 48; break;
                    case 52:
                        nbrPixel = 168; break;
                    case 53:
                        nbrPixel = 138; break;
                    case 54:
                        nbrPixel = 75; break;
                    case 55:
                        nbrPixel = 99; break;
                    case 56:
                        nbrPixel = 105; break;
                    case 57:
                        nbrPixel = 129; break;
                    case 58:
                        nbrPixel = 147; break;
                    case 59:
                        nbrPixel = 102; break;
                }

            for (int i = 0; i < NBRMAXEVENTIMAGE; i++)
            {
                if (EvImage[i] != null)
                    if ((EvImage[i].joueur == Joueur || EvImage[i].joueur == Joueur) && (EvImage[i].Type == 4 || EvImage[i].Type == 5))
                        tempSlide = 90;
            }
            if (type == 1 || type == 28 || type == 29)
                NewEventImage(160 - nbrPixel / 2, 100, tempSlide, 4, nbr, Joueur);
            else
                NewEventImage(160 - nbrPixel / 2, 100, tempSlide, 5, type, Joueur);
        }
        /// <summary>
        /// Moves every image of the same kind one place forward, clamping at 0; UpdateEventImage
        /// calls it as an image starts leaving. Players are not checked, so the queues of both
        /// players advance together.
        /// </summary>
        private void FileAttMoins(int type)
        {
            //On deminue les file attente
            for (int i = 0; i < NBRMAXEVENTIMAGE; i++)
            {
                if (EvImage[i] != null)
                    if (EventImageComparType(EvImage[i].Type, type))
                    {
                        EvImage[i].fileAttente--;
                        if (EvImage[i].fileAttente < 0)
                            EvImage[i].fileAttente = 0;
                    }
            }
        }
        #endregion
        #region Icone temporaire
        /// <summary>
        /// Rebuilds the icon grid from scratch from each player's current flags (the second player
        /// only in two-player mode). Fifteen checks run in a fixed order and active ones are packed
        /// from slot 0 as index + 1; for example a shield (4) and invincibility (13) give the
        /// column 5, 14, 0, 0, and so on.
        /// </summary>
        public void IconeTempUpdate()
        {
            int nbrJoueur = 1;
            if (Mode2Gamer)
                nbrJoueur = 2;

            // A fresh array removes icons of effects that have ended since the last rebuild.
            IconeBonusTemps = new int[NBRMAXICONEBONUSTEMP, 2];
            //On met apres tout les pouvoirs dans un tableau
            for (int joueur = 0; joueur < nbrJoueur; joueur++)
            {
                Perso perso;
                if (joueur == 0)
                    perso = perso1;
                else perso = perso2;


                int pos = 0;
                //on récupère la position du joueur
                for (int i = 0; i < NBRMAXICONEBONUSTEMP; i++)
                {
                    bool Affichage = false;
                    switch (i)
                    {
                        case 0:
                            if (perso.Aquabulle)
                                Affichage = true;
                            break;
                        case 1:
                            if (perso.AttClone)
                                Affichage = true;
                            break;
                        case 2:
                            if (perso.AttFusion)
                                Affichage = true;
                            break;
                        case 3:
                            if (perso.ToucherBeni)
                                Affichage = true;
                            break;
                        case 4:
                            if (perso.bouclier)
                                Affichage = true;
                            break;
                        case 5:
                            if (perso.MalusBmbeNonPosse)
                                Affichage = true;
                            break;
                        case 6:
                            if (perso.MalusBombeMise)
                                Affichage = true;
                            break;
                        case 7:
                            if (perso.MalusBombeTemps)
                                Affichage = true;
                            break;
                        case 8:
                            if (perso.MalusIllusion)
                                Affichage = true;
                            break;
                        case 9:
                            if (perso.MalusInverseTouche)
                                Affichage = true;
                            break;
                        case 10:
                            if (perso.MalusTramblement)
                                Affichage = true;
                            break;
                        case 11:
                            if (perso.MalusVitesse)
                                Affichage = true;
                            break;
                        case 12:
                            // Icon 12 shows the one-hit state that one malus sets through VieReel
                            // = 1.
                            if (perso.VieReel == 1)
                                Affichage = true;
                            break;
                        case 13:
                            if (perso.TempsInvinsible > 0)
                                Affichage = true;
                            break;
                        case 14:
                            if (perso.Acceleration > 0)
                                Affichage = true;
                            break;
                    }
                    if (Affichage)
                    {
                        IconeBonusTemps[pos, joueur] = i + 1;
                        pos++;
                    }
                }
            }
        }
        /// <summary>
        /// joueur is 1-based. Icons are drawn 28 pixels apart from x 0 at y 270; the sheet is 10
        /// icons wide in 32-pixel cells, so a stored 14 becomes icon 13 at column 3, row 1, source
        /// (96, 32).
        /// </summary>
        public void DrawIcone(SpriteBatch spriteBatch, int joueur)
        {
            int nbr = 0;
            for (int i = 0; i < NBRMAXICONEBONUSTEMP; i++)
            {
                nbr = IconeBonusTemps[i, joueur - 1] - 1;
                if (nbr != -1)
                {
                    spriteBatch.Draw(ImageBonusTemp, new Vector2(28 * i, 270), new Rectangle(32 * (nbr % 10), 32 * (nbr / 10), 32, 32), Color.White);
                }
            }
        }
        #endregion
        #region Animation
        /// <summary>
        /// Only id 1 has its own texture, the black-hole animation; any other id falls back to the
        /// current level texture.
        /// </summary>
        private Texture2D ChargementImagePouvoir(int id)
        {
            /// <summary>
            /// Permet de charger chaque image pour les annimations
            /// </summary>
            Texture2D image = TextureLvl;
            switch (id)
            {
                case 1:
                    image = Content.Load<Texture2D>("Pouvoirs/AnimeTrouNoir");
                    break;
            }

            return image;
        }
        /// <summary>
        /// 0 doubles as not found, so a free slot 0 does not end the search: the first free slot
        /// from 1 up is taken, and slot 0 is used only when none of those is free, being
        /// overwritten if busy. FlammeVide and NewBombe search the same way.
        /// </summary>
        private void NewAnime(int x, int y, int Type, Texture2D image)
        {
            /// <summary>
            /// Initialise une anime
            /// </summary>
            int idAnime = 0;
            int i = 0;
            while (i < NBRMAXANIME && idAnime == 0)
            {
                if (Animes[i] == null)
                    idAnime = i;
                i++;
            }

            Animes[idAnime] = new Animation(x, y, Type, image);
        }
        /// <summary>
        /// Draws the animations of one layer (Disposition) with the given pixel offset. While the
        /// power ring runs (TempsCercle &gt; 0) only type 1 animations are drawn, and TempsCercle
        /// drops by one per layer-1 call, which DrawLvl makes once per draw. An animation whose
        /// Temps has reached 0 is freed whether or not it was drawn.
        /// </summary>
        private void DrawAnime(SpriteBatch spriteBatch, int decalageX, int decalageY, int Disposition)
        {
            /// <summary>
            /// Permet d'afficher les annimations
            /// </summary>
            bool explosion = false;
            if (TempsCercle > 0)
                explosion = true;

            for (int i = 0; i < NBRMAXANIME; i++)
            {
                if (Animes[i] != null)
                {
                    if (Animes[i].Disposition == Disposition)
                    {
                        if (explosion == false || Animes[i].Type == 1)
                            Animes[i].Draw(spriteBatch, decalageX, decalageY);
                        if (Animes[i].Temps == 0)
                            Animes[i] = null;
                    }
                }
            }
            if (explosion && Disposition == 1)
                TempsCercle--;
        }
        #endregion
        #region Global Script
        /// <summary>
        /// Routes a game event to success counters and does nothing in fun mode. type 1 is a bonus
        /// taken, 2 a score change, 3 a monster killed, 4 a level won or monster tamed, 5 a death,
        /// 6 a monster finished by a mad one, 7 a combo, 8 a killed monster's type, 9 a boost
        /// bonus. Count successes go through UpSucces(id); value successes go through
        /// UpSucces(value, id), which keeps the best value.
        /// </summary>
        public void SuccesVerification(int type, Perso perso)
        {
            /// <summary>
            /// Permet variftier les succées
            /// </summary>
            int malus = 0;
            if (modFun == false)
            {
                switch (type)
                {
                    // Thresholds measured at the moment any bonus is taken, starting with the
                    // all-upgrades check.
                    case 1:
                        //on Verifie si le joueur a pris tous les boosts
                        if (perso.BombePassante && perso.bouclier && perso.Boussole && perso.Carte && perso.Detonateur && perso.FlamePassente && perso.MurPassente &&
                            perso.NbrBombeMax >= 10 && perso.puissance >= 10 && perso.VitessePerso > 5)
                            UpSucces(0);

                        // Combo equal to the level's monster count means every monster fell within
                        // one unbroken chain.
                        if (Combo == nbrMonstre) //toute la map
                            UpSucces(11);
                        if (perso.puissance >= 25) //Maxi puissance
                            UpSucces(12);
                        if (perso.NbrBombeMax >= 25) //nbrbombe
                            UpSucces(13);
                        if (perso.VitessePerso >= 6) //vitesse
                            UpSucces(14);
                        if (perso.vie >= 50) //vie
                            UpSucces(15);
                        if (perso.SuperPouvoir >= 200) //SPowerMax
                            UpSucces(16);
                        // More than 1000 updates of stop time stored at once.
                        if (TempsArret > 1000) //temps arret map
                            UpSucces(33);
                        //tous les malus
                        if (perso.MalusBmbeNonPosse)
                            malus++;
                        if (perso.MalusBombeMise)
                            malus++;
                        if (perso.MalusBombeTemps)
                            malus++;
                        if (perso.MalusInverseTouche)
                            malus++;
                        if (perso.MalusTramblement)
                            malus++;
                        if (perso.MalusVitesse)
                            malus++;
                        // Two or more of the six counted maluses active together.
                        if (malus > 1)
                            UpSucces(21);

                        // Co-op requirement, lower than the solo one: both players need every
                        // pass, detector and map item plus at least 5 bombs and 5 power.
                        if (Mode2Gamer)
                        {
                            //on Verifie si les joueurs a pris tous les boosts
                            if (perso1.BombePassante && perso1.Boussole && perso1.Carte && perso1.Detonateur && perso1.FlamePassente && perso1.MurPassente &&
                            perso1.NbrBombeMax >= 5 && perso1.puissance >= 5 && perso1.VitessePerso > 4 && perso2.BombePassante && perso2.Boussole && perso2.Carte && perso2.Detonateur && perso2.FlamePassente && perso2.MurPassente &&
                            perso2.NbrBombeMax >= 5 && perso2.puissance >= 5 && perso2.VitessePerso > 4)
                                UpSucces(30);

                        }

                        // These four progress on every bonus pickup, whatever the player holds.
                        UpSucces(34);
                        UpSucces(35);
                        UpSucces(36);
                        UpSucces(37);

                        break;
                    // Progress is the score itself: perso1's run score for successes 1 to 4, the
                    // lifetime total for 5 to 9.
                    case 2://Score
                        UpSucces(perso1.score, 1);
                        UpSucces(perso1.score, 2);
                        UpSucces(perso1.score, 3);
                        UpSucces(perso1.score, 4);
                        UpSucces(global.Score, 5);
                        UpSucces(global.Score, 6);
                        UpSucces(global.Score, 7);
                        UpSucces(global.Score, 8);
                        UpSucces(global.Score, 9);
                        break;
                    case 3://Monstres
                        UpSucces(17);
                        UpSucces(18);
                        UpSucces(19);
                        UpSucces(20);
                        // A kill while the quake power is running.
                        if (TempsTramblard != 0)
                            UpSucces(25);
                        if (perso.Aquabulle)
                            UpSucces(27);
                        break;
                    case 4://dialogue
                        UpSucces(global.MondeMax, 10);
                        UpSucces(global.MondeMaxMulti, 29);//jeu mutli
                        if (perso.ToucherBeni)
                            UpSucces(26);
                        break;
                    case 5://mort
                        UpSucces(22);
                        UpSucces(23);
                        UpSucces(24);
                        break;
                    case 6://lvl Fini
                        UpSucces(28);

                        break;
                    // Exact values, so each threshold is credited once as Combo climbs through it
                    // one step at a time.
                    case 7://Combo
                        if (Combo == 5)
                            UpSucces(31);
                        if (Combo == 10)
                            UpSucces(32);
                        break;
                    // Here perso is MortMonstre's temporary Perso whose puissance holds the killed
                    // monster's Type, so these count kills of type 2 monsters.
                    case 8://Puissance
                        if (perso.puissance == 2)
                        {
                            UpSucces(38);
                            UpSucces(39);
                            UpSucces(40);
                        }
                        break;
                    // Boost thresholds test the current totals, so a single boost bonus can credit
                    // several at once.
                    case 9://Picnic
                        UpSucces(41);
                        UpSucces(42);
                        UpSucces(43);
                        if (perso.bostAtk >= 1.5)
                            UpSucces(44);
                        if (perso.bostAtk >= 2)
                            UpSucces(45);
                        if (perso.bostAtk >= 2.5)
                            UpSucces(46);
                        if (perso.bostDef >= 1.5)
                            UpSucces(47);
                        if (perso.bostDef >= 2)
                            UpSucces(48);
                        if (perso.bostDef >= 2.5)
                            UpSucces(49);
                        if (perso.bostVie >= 1.5)
                            UpSucces(50);
                        if (perso.bostVie >= 2)
                            UpSucces(51);
                        if (perso.bostVie >= 2.5)
                            UpSucces(52);
                        if (perso.bostOr >= 1.5)
                            UpSucces(53);
                        if (perso.bostOr >= 2)
                            UpSucces(54);
                        if (perso.bostOr >= 2.5)
                            UpSucces(55);
                        if (perso.bostAtk >= 1.2 && perso.bostDef >= 1.2 && perso.bostOr >= 1.2 && perso.bostVie >= 1.2)
                            UpSucces(56);
                        if (perso.bostAtk >= 1.7 && perso.bostDef >= 1.7 && perso.bostOr >= 1.7 && perso.bostVie >= 1.7)
                            UpSucces(57);
                        if (perso.bostAtk >= 2 && perso.bostDef >= 2 && perso.bostOr >= 2 && perso.bostVie >= 2)
                            UpSucces(58);

                        break;
                    case 10:
                        UpSucces(59);
                        break;
                }
            }
        }
        /// <summary>
        /// Counts one step. Reaching the maximum exactly shows the success image once (when
        /// enabled); later calls go past the maximum and are clamped back, so the image does not
        /// repeat.
        /// </summary>
        private void UpSucces(int id)
        {
            /// <summary>
            /// Permet d'augmenter l'avencement d'un success
            /// </summary>
            global.ListeSucces[id]++;
            if (global.ListeSucces[id] == Principal.ListeMaxSucces[id])
            {
                if (global.AFFsucces)
                    NewEventImage(70, 50, 180, 7, 0);
            }
            else
                if (global.ListeSucces[id] > Principal.ListeMaxSucces[id])
                    global.ListeSucces[id] = Principal.ListeMaxSucces[id];
        }
        /// <summary>
        /// Records a value rather than a count: progress only rises to nombre. When it reaches the
        /// maximum the image is shown and progress is clamped, after which the outer check skips
        /// this success. Example: maximum 1000 and nombre 1200 store 1200, notify, then clamp to
        /// 1000.
        /// </summary>
        private void UpSucces(long nombre, int id)
        {
            /// <summary>
            /// Permet d'augmenter l'avencement d'un success via une niveau textuel
            /// </summary>
            if (global.ListeSucces[id] != Principal.ListeMaxSucces[id])
            {
                if (global.ListeSucces[id] < nombre)
                    global.ListeSucces[id] = nombre;
                if (global.ListeSucces[id] >= Principal.ListeMaxSucces[id])
                {
                    if (global.AFFsucces)
                        NewEventImage(70, 50, 180, 7, 0);
                    global.ListeSucces[id] = Principal.ListeMaxSucces[id];
                }
            }
        }
        /// <summary>
        /// Advances the two map-wide powers by one step per call, and UpdateBonus calls it once per
        /// call of its own. Quake: a shake every 9 steps, the quake sound every 18, and a 1-in-14
        /// chance per step to hurt a random live monster. Black hole: a vortex at a random cell
        /// every 9 steps, and each vortex animation hurts monsters (and, in duel, the exposed
        /// player) within 32 pixels of its cell corner.
        /// </summary>
        private void PouvoirEnDuree()
        {
            /// <summary>
            /// Permet de gerer les effets en duree
            /// </summary>
            if (TempsTramblard > 0)
            {
                TempsTramblard--;
                if (TempsTramblard % 9 == 0)
                {
                    tempsTranblement = 8;
                    if (TempsTramblard % 18 == 0)
                        NouvelleMusique(13);
                }
                // The retry loop draws random indices until it lands on a non-null slot; the
                // MonstreEnVie check is what guarantees such a slot exists.
                if (rnd.Next(14) == 0 && MonstreEnVie != 0)
                {
                    int nbrMo = 0;
                    while (monstres[nbrMo] == null)
                        nbrMo = rnd.Next(nbrMonstre);
                    // Damage scales with the better attack boost of the two players.
                    monstres[nbrMo].Degat(2 * Math.Max(perso1.bostAtk, perso2.bostAtk));
                }
            }
            if (TempsTrouNoir > 0)
            {
                // On the last step of a duel black hole both players lose the exposure flag the
                // power set.
                if (TempsTrouNoir == 1 && modeDefi)
                {
                    perso1.NoProtectionVoid = false;
                    perso2.NoProtectionVoid = false;
                }
                TempsTrouNoir--;
                if (TempsTrouNoir % 9 == 0)
                {
                    // Cells 2 to 20; the sprite is placed 48 pixels up and left of the cell
                    // corner, and the hit test below removes that offset to find the cell again.
                    int x = rnd.Next(19) + 2;
                    int y = rnd.Next(19) + 2;
                    NewAnime(x * 32 - 48, y * 32 - 48, 2, ChargementImagePouvoir(1));
                }

                for (int i = 0; i < NBRMAXANIME; i++)
                {
                    if (Animes[i] != null)
                    {
                        if (Animes[i].Type == 2)
                        {
                            // (Xpos + 48) / 32 recovers the chosen cell, e.g. cell 5: Xpos 112 and
                            // (112 + 48) / 32 = 5.
                            int x = (Animes[i].Xpos + 48) / 32;
                            int y = (Animes[i].Ypos + 48) / 32;
                            for (int j = 0; j < nbrMonstre; j++)
                                if (monstres[j] != null)
                                {
                                    if (Math.Sqrt((x * 32 - (monstres[j].Xpos + 16)) * (x * 32 - (monstres[j].Xpos + 16)) + (y * 32 - (monstres[j].Ypos + 16)) * (y * 32 - (monstres[j].Ypos + 16))) < 32)
                                        monstres[j].Degat(2 * Math.Max(perso1.bostAtk, perso2.bostAtk));
                                }
                            // In duel only a player marked NoProtectionVoid is hurt, with the
                            // other player's attack boost.
                            if (modeDefi)
                            {
                                if (perso1.NoProtectionVoid && Math.Sqrt((x * 32 - (perso1.Xpos + 16)) * (x * 32 - (perso1.Xpos + 16)) + (y * 32 - (perso1.Ypos + 16)) * (y * 32 - (perso1.Ypos + 16))) < 32)
                                    perso1.Degat(2f * (float)perso2.bostAtk);
                                if (perso2.NoProtectionVoid && Math.Sqrt((x * 32 - (perso2.Xpos + 16)) * (x * 32 - (perso2.Xpos + 16)) + (y * 32 - (perso2.Ypos + 16)) * (y * 32 - (perso2.Ypos + 16))) < 32)
                                    perso2.Degat(2f * (float)perso1.bostAtk);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Crystal cost of a character's power from Principal.ListeCoutCristaux; ids above 100 use
        /// the entry of id - 100. In worlds 0 to 18 the cost is halved by integer division when the
        /// character's affinity matches the world's, so 15 becomes 7.
        /// </summary>
        public int CoutCristaux(int type)
        {
            /// <summary>
            /// Permet de recupérer le cout du powerup en fonction du powerup
            /// </summary>
            int cout = 5;
            if (type > 100)
                type -= 100;
            cout = Principal.ListeCoutCristaux[type];

            if (Monde < 19)
            {
                if (Principal.ListeAffinitePerso[type] == Principal.ListeAffiniteMonde[Monde])
                    cout /= 2;
            }

            return cout;
        }
        /// <summary>
        /// Applies the power of the character type, TypePerso + 1 selecting the case. Powers either
        /// arm a one-shot flag on the player (ToucherBeni, AttFusion, AttClone, Aquabulle), fill
        /// cells with flames or bombs owned by the player, change monsters, or start a timed
        /// effect; in duel most also hit or curse the other player. Afterwards the power sound
        /// plays, an image names the power when enabled, and the icons are refreshed.
        /// </summary>
        private void ActivationPower(Perso perso)
        {
            #region Activation power
            // Permet d'activer le pouvoir des personnages
            int x = (perso.Xpos + 16) / 32, y = (perso.Ypos + 16) / 32;
            int id = 0, joueur;
            if (perso == perso1)
                joueur = 1;
            else
                joueur = 2;

            switch (perso.TypePerso + 1)
            {
                case 1://Peur on peut toucher les monstres pour  les rendre à nous
                    perso.ToucherBeni = true;
                    break;
                case 2://Fusion: on fusion l'attribue de la monstre à notre personnages
                    perso.AttFusion = true;
                    break;
                // Four vertical lines of flames over rows 1 to 19, two and three columns either
                // side of the player, skipping cells 6 and up.
                case 3:
                    //Explosion massive
                    for (int j = 1; j < 20; j++)
                    {
                        int px;
                        //droite
                        px = (perso.Xpos + 16) / 32 + 3;
                        if (px > 0 && px < 20)
                        {
                            if (Matrice[px, j] < 6)
                            {
                                id = FlammeVide();
                                flammes[id] = new Flamme(px, j, 2, perso.TypePerso, perso.bostAtk);
                                flammes[id].ChargementFlamme(Content);
                            }
                        }
                        //Gauche
                        px = (perso.Xpos + 16) / 32 - 3;
                        if (px > 0 && px < 20)
                        {
                            if (Matrice[px, j] < 6)
                            {
                                id = FlammeVide();
                                flammes[id] = new Flamme(px, j, 2, perso.TypePerso, perso.bostAtk);
                                flammes[id].ChargementFlamme(Content);
                            }
                        }
                        //Droite court
                        px = (perso.Xpos + 16) / 32 + 2;
                        if (px > 0 && px < 20)
                        {
                            if (Matrice[px, j] < 6)
                            {
                                id = FlammeVide();
                                flammes[id] = new Flamme(px, j, 2, perso.TypePerso, perso.bostAtk);
                                flammes[id].ChargementFlamme(Content);
                            }
                        }
                        //Gauche court
                        px = (perso.Xpos + 16) / 32 - 2;
                        if (px > 0 && px < 20)
                        {
                            if (Matrice[px, j] < 6)
                            {
                                id = FlammeVide();
                                flammes[id] = new Flamme(px, j, 2, perso.TypePerso, perso.bostAtk);
                                flammes[id].ChargementFlamme(Content);
                            }
                        }
                    }
                    NouvelleMusique(3);
                    break;
                case 4://le joueur devient proteger par une aquboulle
                    perso.Aquabulle = true;
                    break;
                // Flames on a 9 by 9 square around the player except its inner 3 by 3, inside
                // cells 1 to 19, with the explosion sound and a screen shake.
                case 5://Subi: boom
                    for (int j = x - 4; j < x + 5; j++)
                    {
                        for (int k = y - 4; k < y + 5; k++)
                        {
                            if (j > 0 && k > 0 && j < 20 && k < 20)
                            {
                                //si il contournne pas la bombe et pas de blocage en dur
                                if ((Math.Abs(j - x) >= 2 || Math.Abs(k - y) >= 2) && Matrice[j, k] < 6)
                                {

                                    id = FlammeVide();
                                    flammes[id] = new Flamme(j, k, 7, perso.TypePerso, perso.bostAtk);
                                    flammes[id].ChargementFlamme(Content);
                                }
                            }

                        }

                    }
                    NouvelleMusique(3);
                    tempsTranblement = 8;
                    break;
                // Every empty cell (0) of the 5 by 5 square around the player, except the player's
                // own, becomes 1: a cell that damages monsters in UpdateMonstre and that monsters
                // can enter only while invincible.
                case 6: //Fantome destruction des blocs alentour
                    for (int j = x - 2; j < x + 3; j++)
                    {
                        for (int k = y - 2; k < y + 3; k++)
                        {
                            if (j > 0 && k > 0 && j < 20 && k < 20)
                            {
                                if ((j != x || k != y) && Matrice[j, k] < 6)
                                {
                                    if (Matrice[j, k] == 0)
                                        Matrice[j, k] = 1;
                                }
                            }
                        }
                    }
                    break;
                // A bomb owned by the player on each monster's cell (Xpos / 32, without centring),
                // and in duel on the opponent's cell; NewBombe ignores cells that are not empty.
                case 7://Agressive: pousse les monstres à poser des bombes
                    for (int i = 0; i < nbrMonstre; i++)
                    {
                        if (monstres[i] != null)
                        {
                            // Monster cells use Xpos / 32 without the +16 used for players, so a
                            // monster between cells gets the bomb on the cell it is leaving.
                            int mx = monstres[i].Xpos / 32, my = monstres[i].Ypos / 32;
                            NewBombe(mx, my, perso);
                        }
                    }
                    if (modeDefi)
                    {
                        if (joueur == 1)
                            NewBombe((perso2.Xpos + 16) / 32, (perso2.Ypos + 16) / 32, perso1);
                        else
                            NewBombe((perso1.Xpos + 16) / 32, (perso1.Ypos + 16) / 32, perso2);
                    }
                    break;
                // Case 3 turned sideways: horizontal lines in the rows two and three above and
                // below the player, columns 1 to 19.
                case 8://Flamme: Lance 5 flammes dans chaque direction
                    //Deux fin sur chaque coter
                    for (int y1 = 1; y1 < 20; y1++)
                    {
                        int px;
                        //droite
                        px = (perso.Ypos + 16) / 32 + 3;
                        if (px > 0 && px < 20)
                        {
                            if (Matrice[y1, px] < 6)
                            {
                                id = FlammeVide();
                                flammes[id] = new Flamme(y1, px, 1, perso.TypePerso, perso.bostAtk);
                                flammes[id].ChargementFlamme(Content);
                            }
                        }
                        //Gauche
                        px = (perso.Ypos + 16) / 32 - 3;
                        if (px > 0 && px < 20)
                        {
                            if (Matrice[y1, px] < 6)
                            {
                                id = FlammeVide();
                                flammes[id] = new Flamme(y1, px, 1, perso.TypePerso, perso.bostAtk);
                                flammes[id].ChargementFlamme(Content);
                            }
                        }
                        //Droite court
                        px = (perso.Ypos + 16) / 32 + 2;
                        if (px > 0 && px < 20)
                        {
                            if (Matrice[y1, px] < 6)
                            {
                                id = FlammeVide();
                                flammes[id] = new Flamme(y1, px, 1, perso.TypePerso, perso.bostAtk);
                                flammes[id].ChargementFlamme(Content);
                            }
                        }
                        //Gauche court
                        px = (perso.Ypos + 16) / 32 - 2;
                        if (px > 0 && px < 20)
                        {
                            if (Matrice[y1, px] < 6)
                            {
                                id = FlammeVide();
                                flammes[id] = new Flamme(y1, px, 1, perso.TypePerso, perso.bostAtk);
                                flammes[id].ChargementFlamme(Content);
                            }
                        }
                    }
                    NouvelleMusique(3);
                    break;
                // Every monster turns mad; UpdateMonstre then lets each one hurt monsters within
                // 24 pixels. In duel the opponent's controls are reversed for 600 updates.
                case 9://Folie: donne l'attribue folie aux monstres
                    for (int i = 0; i < nbrMonstre; i++)
                    {
                        if (monstres[i] != null)
                            monstres[i].Folie = true;
                    }
                    if (modeDefi)
                    {
                        if (joueur == 1)
                        {
                            perso2.MalusInverseTouche = true;
                            perso2.TempsMalus = 10 * 60;
                        }
                        else
                        {
                            perso1.MalusInverseTouche = true;
                            perso1.TempsMalus = 10 * 60;
                        }
                    }
                    break;
                // Bombs on the two diagonals through the player, up to 5 cells away, skipping the
                // player's cell, cells 6 and up and the grid edge.
                case 10://Piégeur explose les blocs et crée des bombes
                    for (int wx = x - 5; wx < x + 6; wx++)
                        for (int wy = y - 5; wy < y + 6; wy++)
                        {
                            if (wx > 0 && wy > 0 && wx < 20 && wy < 20)
                            {
                                if ((wx != x || wy != y) && Matrice[wx, wy] < 6)
                                {
                                    if (wx - x == wy - y || wx - x == -wy + y)
                                        if (wx != x || wy != y)
                                        {
                                            NewBombe(wx, wy, perso);
                                        }
                                }
                            }
                        }
                    break;
                // Each monster has an even chance of taking 20 × the better attack boost; in duel
                // the caster itself takes 12 × the opponent's attack boost.
                case 11://Explosive WOOOOOW, explose les monstres
                    for (int i = 0; i < nbrMonstre; i++)
                    {
                        if (monstres[i] != null && rnd.Next(2) == 0)
                            monstres[i].Degat(10 * 2 * Math.Max(perso1.bostAtk, perso2.bostAtk));
                    }
                    if (modeDefi)
                    {
                        if (joueur == 1)
                            perso1.Degat(4f * 3f * (float)perso2.bostAtk);
                        else
                            perso2.Degat(4f * 3f * (float)perso1.bostAtk);
                    }
                    break;
                // Twenty bombs on random empty cells outside the player's row and column; the
                // do-while keeps drawing until it finds such a cell.
                case 12://Chockresse crée des bombe partout
                    for (int i = 0; i < 20; i++)
                    {
                        int px, py;
                        do
                        {
                            px = rnd.Next(19) + 1;
                            py = rnd.Next(19) + 1;
                        } while (Matrice[px, py] != 0 || px == x || py == y);
                        NewBombe(px, py, perso);
                    }
                    break;
                // In duel the opponent gets the shaking malus for 600 updates; otherwise the map
                // quake runs for 600 steps of PouvoirEnDuree.
                case 13://Trambla on fait trembler la map et l'écran du personnage
                    if (modeDefi)
                    {
                        if (perso == perso1)
                        {
                            perso2.MalusTramblement = true;
                            perso2.TempsMalus = 10 * 60;
                        }
                        else
                        {
                            perso1.MalusTramblement = true;
                            perso1.TempsMalus = 10 * 60;
                        }
                    }
                    else
                        TempsTramblard = 10 * 60;
                    break;
                case 14://Clone duplication joueur
                    perso.AttClone = true;
                    break;
                // Freezes monster movement without adding to TempsArret; in duel the opponent is
                // slowed and gets short fuses for 1200 updates while the caster is invincible as
                // long.
                case 15://Arret du temps pour tous le monde
                    TempsEstArrete = true;
                    if (modeDefi)
                    {
                        if (joueur == 1)
                        {
                            perso2.MalusVitesse = true;
                            perso2.MalusBombeTemps = true;
                            perso2.TempsMalus = 1200;
                            perso1.TempsInvinsible = 1200;
                        }
                        else
                        {
                            perso2.TempsInvinsible = 1200;
                            perso1.MalusBombeTemps = true;
                            perso1.MalusVitesse = true;
                            perso1.TempsMalus = 1200;
                        }
                    }
                    break;
                // Tames every monster except type 8; tamed monsters cause no contact damage in
                // ContactPersoMonstre and are drawn with the second sprite set. In duel the
                // opponent is tamed and cannot lay bombs, and the caster gains ToucherBeni.
                case 16://Aimant: Attirre tout les monstres à soi en les proximmisant
                    for (int i = 0; i < nbrMonstre; i++)
                    {
                        if (monstres[i] != null)
                        {
                            if (monstres[i].Type == 8)
                            {
                            }
                            else
                                monstres[i].Annimal = true;
                        }
                    }
                    if (modeDefi)
                    {
                        if (joueur == 1)
                        {
                            perso2.Annimal = true;
                            perso2.MalusBmbeNonPosse = true;
                            perso1.ToucherBeni = true;
                            perso2.TempsMalus = 1200;
                        }
                        else
                        {
                            perso1.Annimal = true;
                            perso2.ToucherBeni = true;
                            perso1.MalusBmbeNonPosse = true;
                            perso1.TempsMalus = 1200;
                        }
                    }
                    break;
                case 17://Bombastique: Crée des bombes à droite a gauche en haut et en bas sur trois cases
                    for (int i = x - 3; i < x + 4; i++)
                    {
                        for (int j = y - 3; j < y + 4; j++)
                        {
                            if (i > 0 && j > 0 && i < 20 && j < 20)
                            {
                                if (i != x && j != y && Matrice[i, j] < 6)
                                    NewBombe(i, j, perso);
                            }
                        }
                    }
                    break;
                // Three fireflies around the player, which UpdateLuciole aims at the nearest
                // monster or, in duel, at the opponent.
                case 18://Luciole: Crée des luciole qui tapent les monstres les plus proches.
                    NewLuciole(perso.Xpos, perso.Ypos - 16, joueur);
                    NewLuciole(perso.Xpos + 10, perso.Ypos + 8, joueur);
                    NewLuciole(perso.Xpos - 10, perso.Ypos + 8, joueur);
                    break;
                // Giant for 300 updates with 360 of invincibility; health is cut to 90% and
                // truncated, so 23 becomes 20.
                case 19://Geant: Permet de gross et de ne plus mourir 
                    perso.TempsInvinsible = 360;
                    perso.TempsGeant = 300;
                    perso.VieReel = (int)(90 * perso.VieReel / 100);
                    break;
                case 20://Glace: Gros orbite autour qui crée des ralentisseurs
                    perso.ProtecGlace = true;
                    perso.TempsGlace = 1200;
                    break;
                // 450 steps of black hole in PouvoirEnDuree; in duel the opponent is exposed to
                // it.
                case 21://TrouNoir: TrouNoir qui explose tout
                    TempsTrouNoir = 30 * 15;
                    if (modeDefi)
                    {
                        if (perso == perso1)
                            perso2.NoProtectionVoid = true;
                        else
                            perso1.NoProtectionVoid = true;
                    }
                    break;
                // Like case 16 plus frozen monster movement; in duel the opponent is tamed and
                // cursed for 600 updates and the caster is invincible for 1200.
                case 22://Possesseur: possession des monstres pour bomberman et d'en faire des alliers
                    TempsEstArrete = true;
                    for (int i = 0; i < nbrMonstre; i++)
                    {
                        if (monstres[i] != null)
                        {
                            if (monstres[i].Type == 8)
                            {
                            }
                            else
                                monstres[i].Annimal = true;
                        }
                    }
                    if (modeDefi)
                    {
                        if (joueur == 1)
                        {
                            perso2.Annimal = true;
                            perso2.MalusBombeTemps = true;
                            perso2.MalusBmbeNonPosse = true;
                            perso2.MalusVitesse = true;
                            perso2.TempsMalus = 10 * 60;
                            perso1.TempsInvinsible = 1200;
                        }
                        else
                        {
                            perso1.Annimal = true;
                            perso1.MalusInverseTouche = true;
                            perso1.MalusVitesse = true;
                            perso1.MalusBmbeNonPosse = true;
                            perso1.MalusBombeTemps = true;
                            perso1.TempsMalus = 10 * 60;
                            perso2.TempsInvinsible = 1200;
                        }
                    }
                    break;
            }
            // The power sound, message and icon refresh follow every activation, including
            // character types without a case.
            NouvelleMusique(15);
            //On envoie un message de pouvoir
            if (global.AFFPouvoir)
                NewEventImage(0, 0, 180, 3, perso.TypePerso + 1, perso.TypePerso + 1);
            IconeTempUpdate();
            #endregion
        }
        /// <summary>
        /// Pays the crystal cost when the player has enough, records which player's power is
        /// pending, and starts the 90-update darkening ring with an animation chosen by the
        /// character's affinity. The effect itself is applied later by ActivationPower; with too
        /// few crystals nothing happens.
        /// </summary>
        private void NewPower(Perso perso)
        {
            /// <summary>
            /// Permet de crée le powerUp 
            /// </summary>
            if (CoutCristaux(perso.TypePerso) <= perso.SuperPouvoir)
            {
                //On surbstrait les cristaux
                perso.SuperPouvoir -= CoutCristaux(perso.TypePerso);

                if (perso == perso1)
                    PersoPower = 1;
                else
                    PersoPower = 2;

                // Fire animation as the default for an affinity outside 0 to 4.
                Texture2D image = Content.Load<Texture2D>("Pouvoirs/AnimeFeu");
                switch (Principal.ListeAffinitePerso[perso.TypePerso])
                {
                    case 0:
                        image = Content.Load<Texture2D>("Pouvoirs/AnimeFeu");
                        break;
                    case 1:
                        image = Content.Load<Texture2D>("Pouvoirs/AnimeEau");
                        break;
                    case 2:
                        image = Content.Load<Texture2D>("Pouvoirs/AnimeTerre");
                        break;
                    case 3:
                        image = Content.Load<Texture2D>("Pouvoirs/AnimeTenebre");
                        break;
                    case 4:
                        image = Content.Load<Texture2D>("Pouvoirs/AnimeLumiere");
                        break;
                }
                TempsCercle = 90;
                // The animation's corner sits 72 pixels up and left of the player's centre,
                // centring a 144-pixel-wide image on the player.
                int x = perso.Xpos + 16 - 72, y = perso.Ypos + 16 - 72;
                if (global.AFFAnimation)
                {
                    NewAnime(x, y, 1, image);
                }
            }
        }
        /// <summary>
        /// One update of the giant state: counts TempsGeant down, hurts monsters within 64 pixels
        /// on both axes of a point 16 pixels above the player, hurts the opponent in duel, and
        /// smashes breakable blocks (5) in the 3 by 3 cells around the player with block score and
        /// the usual 40% bonus chance.
        /// </summary>
        private void Geant(Perso perso)
        {
            perso.TempsGeant--;
            for (int i = 0; i < nbrMonstre; i++)
            {
                if (monstres[i] != null)
                {
                    if (Math.Abs(monstres[i].Xpos - perso.Xpos) < 64 && Math.Abs(monstres[i].Ypos - (perso.Ypos - 16)) < 64)
                        monstres[i].Degat(1f * (float)perso.bostAtk);
                }
            }
            if (modeDefi)
            {
                if (perso == perso1)
                {
                    if (Math.Abs(perso2.Xpos - perso1.Xpos) < 64 && Math.Abs(perso2.Ypos - (perso1.Ypos - 16)) < 64)
                        perso2.Degat(2f * (float)perso.bostAtk);
                }
                else
                {
                    if (Math.Abs(perso1.Xpos - perso2.Xpos) < 64 && Math.Abs(perso1.Ypos - (perso2.Ypos - 16)) < 64)
                        perso1.Degat(2f * (float)perso.bostAtk);
                }
            }
            for (int i = -1; i < 2; i++)
                for (int j = -1; j < 2; j++)
                {
                    int x = (perso.Xpos + 16) / 32 + i;
                    int y = (perso.Ypos + 16) / 32 + j;
                    if (Matrice[x, y] == 5)
                    {
                        Score(8, 0);
                        Matrice[x, y] = 0;
                        if (rnd.Next(10) < PROBATOMBEBONUS)
                            NouveauBonus(x, y);
                    }
                }
        }

        /// <summary>
        /// Each firefly re-aims every 11 updates (TempsAventDetection runs from 10 down to 0) at
        /// the nearest monster within 900 pixels or, in duel, at the opponent. One unit of speed is
        /// split between the axes: the shorter axis gets its ratio to the longer and the longer
        /// axis the rest, so dx 3, dy -6 gives Vx 0.5 and Vy -0.5; with no target both are 0. It
        /// then moves, hurts live non-invincible monsters within 20 pixels, and in duel hurts the
        /// opponent on contact and disappears.
        /// </summary>
        public void UpdateLuciole()
        {
            for (int i = 0; i < NBRMAXLUCIOLE; i++)
            {
                if (lucioles[i] != null)
                {
                    if (lucioles[i].TempsAventDetection == 0)
                    {
                        lucioles[i].TempsAventDetection = 10;
                        //Distance Min
                        int len = 900;
                        double distanceMaxX = 0, distanceMaxY = 0;
                        for (int j = 0; j < nbrMonstre; j++)
                        {
                            if (monstres[j] != null)
                            {
                                // Distance is truncated to an int; a target further than 900
                                // pixels is never chosen.
                                int t = (int)Math.Sqrt((monstres[j].Xpos - lucioles[i].x) * (monstres[j].Xpos - lucioles[i].x) + (monstres[j].Ypos - lucioles[i].y) * (monstres[j].Ypos - lucioles[i].y));
                                if (t < len)
                                {
                                    len = t;
                                    distanceMaxX = monstres[j].Xpos - lucioles[i].x;
                                    distanceMaxY = monstres[j].Ypos - lucioles[i].y;
                                }
                            }
                        }

                        if ((modeDefi))
                        {
                            if (lucioles[i].joueur == 1)
                            {
                                distanceMaxX = perso2.Xpos - lucioles[i].x;
                                distanceMaxY = perso2.Ypos - lucioles[i].y;
                            }
                            else
                            {
                                distanceMaxX = perso1.Xpos - lucioles[i].x;
                                distanceMaxY = perso1.Ypos - lucioles[i].y;
                            }
                        }

                        //On ajoute la vitesse
                        if (distanceMaxX == 0 && distanceMaxY == 0)
                        {
                            // A zero offset, including no target at all, leaves the firefly still.
                            lucioles[i].Vx = 0;
                            lucioles[i].Vy = 0;
                        }
                        else
                            if (Math.Abs(distanceMaxX) < Math.Abs(distanceMaxY))
                            {
                                lucioles[i].Vx = distanceMaxX / Math.Abs(distanceMaxY);
                                lucioles[i].Vy = 1 - Math.Abs(distanceMaxX) / Math.Abs(distanceMaxY);
                                if (distanceMaxY < 0)
                                    lucioles[i].Vy *= -1;
                            }
                            else
                            {
                                lucioles[i].Vy = distanceMaxY / Math.Abs(distanceMaxX);
                                lucioles[i].Vx = 1 - Math.Abs(distanceMaxY) / Math.Abs(distanceMaxX);
                                if (distanceMaxX < 0)
                                    lucioles[i].Vx *= -1;
                            }
                    }
                    else
                    {
                        lucioles[i].TempsAventDetection--;
                    }
                    lucioles[i].Deplacement();
                    //Collision monstre
                    for (int j = 0; j < nbrMonstre; j++)
                    {
                        if (monstres[j] != null && lucioles[i] != null)
                        {
                            if (!monstres[j].Mort && monstres[j].TempsInvinsible == 0)
                                if (Math.Abs(monstres[j].Xpos - lucioles[i].x) < 20 && Math.Abs(monstres[j].Ypos - lucioles[i].y) < 20)
                                {
                                    // A monster with VieReel 1 before this hit also removes the
                                    // firefly.
                                    if (monstres[j].VieReel == 1)
                                        lucioles[i] = null;
                                    monstres[j].Degat(1 * Math.Max(perso1.bostAtk, perso2.bostAtk));
                                }
                        }
                    }
                    //Collision perso
                    if (modeDefi)
                    {
                        Perso aP;
                        if (lucioles[i].joueur == 1)
                            aP = perso2;
                        else
                            aP = perso1;
                        if (Math.Abs(aP.Xpos - lucioles[i].x) < 20 && Math.Abs(aP.Ypos - lucioles[i].y) < 20)
                        {
                            NouvelleMusique(7);
                            aP.Degat(8f * (float)aP.bostAtk);
                            lucioles[i] = null;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// First free of the 21 slots; when all are in use the firefly is not created.
        /// </summary>
        private void NewLuciole(int x, int y, int joueur)
        {
            bool lucioleCree = false;
            for (int i = 0; i < NBRMAXLUCIOLE; i++)
            {
                if (lucioles[i] == null && lucioleCree == false)
                {
                    lucioles[i] = new Luciole(x, y, joueur, Content);
                    lucioleCree = true;
                }
            }
        }
        /// <summary>
        /// Drawn with the camera and posScreen offsets but without the shake offset.
        /// </summary>
        public void DrawLuciole(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < NBRMAXLUCIOLE; i++)
                if (lucioles[i] != null)
                    lucioles[i].Draw(spriteBatch, XEcran + posScreenX, YEcran + posScreenY);
        }
        #endregion
        #region Music
        /// <summary>
        /// Plays sound or track type through muz; the numbers are ids handled by Son.
        /// </summary>
        public void NouvelleMusique(int type)
        {
            /// <summary>
            /// Permet de gerer les Prise de son / Boom
            /// </summary>
            muz.Chargement(type, Monde, Lvl, SonOn);
        }
        /// <summary>
        /// Starts a track only when the media player is stopped, so repeated calls leave a playing
        /// track alone: 2 is the menu track (unless paused), 0 the cinematic one, 1 the level one.
        /// With music off it stops playback instead.
        /// </summary>
        public void GestionMusique(bool menuOn)
        {
            /// <summary>
            /// Gere la chanson que l'on met
            /// </summary>
            if (MusiqueOn == false)
            {
                StopMuz();
            }
            else if (MediaPlayer.State == MediaState.Stopped)
            {
                if (menuOn == true && Pause == false)
                    NouvelleMusique(2);
                else
                    if (CinematiqueEncour == true)
                        NouvelleMusique(0);
                    else
                        NouvelleMusique(1);
                if (muz.muz != null)
                    muz.Musique();
            }
        }
        public void StopMuz()
        {
            /// <summary>
            /// Permet d'arreter la musique
            /// </summary>
            muz.StopMuz();
        }

        #endregion
        #region Item
        /// <summary>
        /// Adds a pickup whose type comes from ProbaItems. The slot scan stops at the last slot, so
        /// with all 40 used slot 0 is replaced. An active item starts flying toward player 1's HUD
        /// at once with a random value from 0.1 to 3.1; an inactive one stays on the map until
        /// DetectionItemStatic sees a player touch it.
        /// </summary>
        private void NewItem(int x, int y, bool actif)
        {
            /// <summary>
            /// Initialise des items dans le système
            /// </summary>
            int iMax;
            //On determine le nombre d'item sur la carte
            for (iMax = 0; (items[iMax] != null) && iMax < NBRMAXITEM - 1; iMax++) ;

            //On créer l'item
            if (items[iMax] != null)
                iMax = 0;
            if (actif)
            {
                //On place l'item au dessus dans le tableau
                items[iMax] = new Item(x, y, TypeItem(), rnd.NextDouble() * 3 + 0.1, Content);
                // The last argument is the experience bar's current end, 289 × EXP / ExpToUp(): 25
                // of 37 points gives 195.
                items[iMax].MiseNonStatic(XEcran, YEcran, 1, (int)(289 * ((double)global.EXP / ExpToUp())));
            }
            else
                items[iMax] = new Item(x, y, TypeItem(), 0, Content);
        }
        /// <summary>
        /// Same with a chosen type and target player; it first moves the camera toward that player
        /// so MiseNonStatic starts from the current view.
        /// </summary>
        private void NewItem(int x, int y, bool actif, int Type, Perso perso)
        {
            /// <summary>
            /// Initialise des items dans le système
            /// </summary>
            int iMax;
            int j = 1;
            if (perso == perso2)
                j = 2;
            DeplacementScreen(perso);
            //On determine le nombre d'item sur la carte
            for (iMax = 0; (items[iMax] != null) && iMax < NBRMAXITEM - 1; iMax++) ;

            //On créer l'item
            if (items[iMax] != null)
                iMax = 0;
            if (actif)
            {
                //On place l'item au dessus dans le tableau
                items[iMax] = new Item(x, y, Type, rnd.NextDouble() * 3 + 0.1, Content);
                items[iMax].MiseNonStatic(XEcran, YEcran, j, (int)(289 * ((double)global.EXP / ExpToUp())));
            }
            else
                items[iMax] = new Item(x, y, Type, 0, Content);
        }
        /// <summary>
        /// A static item within 16 pixels of a living player's centre on both axes starts flying
        /// toward that player's HUD.
        /// </summary>
        private void DetectionItemStatic(int id, Perso perso)
        {
            /// <summary>
            /// Permet de detecté les collisions entre l'item statique et le perosnnages
            /// </summary>
            int x = (int)items[id].x, y = (int)items[id].y,
                xPer = perso.Xpos + 16, yPer = perso.Ypos + 16;

            if (Math.Abs(x - xPer) < 16 && Math.Abs(y - yPer) < 16 && perso.Mort == false)
            {
                int j = 1;
                if (perso == perso2)
                    j = 2;
                DeplacementScreen(perso);
                items[id].MiseNonStatic(XEcran, YEcran, j, (int)(289 * ((double)global.EXP / ExpToUp())));
            }
        }
        /// <summary>
        /// Static items are tested against the player for collision; a flying item moves and can be
        /// collected only in the call for the player it belongs to.
        /// </summary>
        public void UpdateItem(Perso perso)
        {
            /// <summary>
            /// Permet de mettre à jour les items
            /// </summary>
            for (int i = 0; i < NBRMAXITEM; i++)
                if (items[i] != null)
                {
                    if (items[i].Statique == true)
                    {
                        DetectionItemStatic(i, perso);
                        if (Mode2Gamer)
                            DetectionItemStatic(i, perso);
                    }
                    else
                        if ((perso == perso1 && items[i].joueur == 1) || (perso == perso2 && items[i].joueur == 2))
                        {
                            items[i].Deplacement((int)(289 * ((double)global.EXP / ExpToUp())));
                            GainItem(i, perso);
                        }
                }
        }
        /// <summary>
        /// Collects a flying item once it is within 10 pixels of its HUD target or beyond 1000
        /// pixels on an axis. Types 1 to 3 give 1, 2 or 5 fragments and 4 to 6 give 3, 6 or 15
        /// health; 7 to 9 add score with bases 10, 20 or 50; 10 to 17 add one experience point.
        /// </summary>
        private void GainItem(int id, Perso perso)
        {
            //On verifie si on gagne des fragements
            int type = items[id].Type;
            switch (type)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    if ((Math.Abs(items[id].x - 5) <= 10 && Math.Abs(items[id].y - 5) <= 10) || Math.Abs(items[id].x) > 1000 || Math.Abs(items[id].y) > 1000)
                    {
                        items[id] = null;
                        if (type == 1)
                            perso.Fragment++;
                        if (type == 2)
                            perso.Fragment += 2;
                        if (type == 3)
                            perso.Fragment += 5;
                        if (type == 4)
                            perso.VieReel += 3;
                        if (type == 5)
                            perso.VieReel += 6;
                        if (type == 6)
                            perso.VieReel += 15;
                        if (type == 5 || type == 6)
                            NouvelleMusique(14);
                        // Health is capped at 23 × bostVie, e.g. 27.6 with a boost of 1.2.
                        if (perso.VieReel > 23 * perso.bostVie)
                            perso.VieReel = 23 * perso.bostVie;

                        // More than 8 fragments trade 8 for one crystal, so 7 + 5 = 12 leaves 4;
                        // at most one crystal is granted per pickup.
                        if (perso.Fragment > 8)
                        {
                            perso.Fragment -= 8;
                            perso.SuperPouvoir++;
                            NouvelleMusique(12);
                        }
                        NouvelleMusique(10);
                        NouvelleMusique(10);
                    }
                    break;
                case 7:
                case 8:
                case 9:
                    if ((Math.Abs(items[id].x - 140) <= 10 && Math.Abs(items[id].y - 341) <= 10) || Math.Abs(items[id].x) > 1000 || Math.Abs(items[id].y) > 1000)
                    {
                        items[id] = null;
                        // type - 6 maps types 7, 8 and 9 to Score's nbr 1, 2 and 3, the bases 10,
                        // 20 and 50.
                        Score(4, type - 6);
                        NouvelleMusique(10);
                        NouvelleMusique(10);
                    }
                    break;
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                    // The target x follows the experience bar's end, so it shifts as experience is
                    // gained.
                    if ((Math.Abs(items[id].x - (int)(289 * ((double)global.EXP / ExpToUp()))) <= 10 && Math.Abs(items[id].y - (320)) <= 10) || Math.Abs(items[id].x) > 1000 || Math.Abs(items[id].y) > 1000)
                    {
                        items[id] = null;
                        NouvelleMusique(10);
                        GainExp(1);
                    }
                    break;
            }
        }
        /// <summary>
        /// NextDouble is below 1, so id × Length is always a valid index; each type's chance is its
        /// share of ProbaItems.
        /// </summary>
        private int TypeItem()
        {
            int Type = 1;
            int Maxid = ProbaItems.Length;
            double id = rnd.NextDouble();

            Type = ProbaItems[(int)(id * Maxid)];
            return Type;
        }
        /// <summary>
        /// 57 entries: fragments 12, 10, 10; health 4, 4, 4; score 5, 4, 4 for types 1 to 9.
        /// </summary>
        private void ProbaItemFacile()
        {
            /// <summary>
            /// Permet d'établir la proba des drops
            /// </summary>
            ProbaItems = new int[]{1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1,
                2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
                3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
                4, 4, 4, 4,
                5, 5, 5, 5,
                6, 6, 6, 6,
                7, 7, 7, 7, 7,
                8, 8, 8, 8,
                9, 9, 9, 9
            };
        }
        /// <summary>
        /// 57 entries: fragments 16, 10, 6; health 6, 4, 2; score 7, 4, 2.
        /// </summary>
        private void ProbaItemNormal()
        {
            /// <summary>
            /// Permet d'établir la proba des drops
            /// </summary>
            ProbaItems = new int[]{1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1,
                2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
                3, 3, 3, 3, 3, 3,
                4, 4, 4, 4, 4, 4,
                5, 5, 5, 5,
                6, 6,
                7, 7, 7, 7, 7, 7, 7,
                8, 8, 8, 8,
                9, 9
            };
        }
        /// <summary>
        /// 57 entries: fragments 20, 8, 4; health 8, 3, 1; score 9, 3, 1, so the larger pickups are
        /// rarest here.
        /// </summary>
        private void ProbaItemDifficile()
        {
            /// <summary>
            /// Permet d'établir la proba des drops
            /// </summary>
            ProbaItems = new int[]{1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1,
                2, 2, 2, 2, 2, 2, 2, 2,
                3, 3, 3, 3,
                4, 4, 4, 4, 4, 4, 4, 4,
                5, 5, 5,
                6,
                7, 7, 7, 7, 7, 7, 7, 7, 7,
                8, 8, 8,
                9
            };
        }
        public void DrawItemStatic(SpriteBatch spriteBatch)
        {
            //Affichage de l'item
            for (int i = 0; i < NBRMAXITEM; i++)
                if (items[i] != null)
                    if (items[i].Statique == true)
                        items[i].Draw(spriteBatch, XEcran, YEcran, 0, global.AFFAnimation);
        }
        public void DrawItemNonStatic(SpriteBatch spriteBatch, int joueur)
        {
            //Affichage de l'item
            for (int i = 0; i < NBRMAXITEM; i++)
                if (items[i] != null)
                    if (items[i].Statique == false)
                        items[i].Draw(spriteBatch, XEcran, YEcran, joueur, global.AFFAnimation);
        }
        #endregion
        #region Monstre
        /// <summary>
        /// A mad monster hurts every other monster within 24 pixels on both axes, once per update
        /// while they overlap; success 6 counts blows landing on a monster whose VieReel is 1.
        /// </summary>
        private void FolieMonstre(int id)
        {
            /// <summary>
            /// Permet de tuer les monstres fous
            /// </summary>
            int x = monstres[id].Xpos, y = monstres[id].Ypos;

            for (int i = 0; i < nbrMonstre; i++)
                if (monstres[i] != null && i != id)
                {
                    int x1 = monstres[i].Xpos, y1 = monstres[i].Ypos;
                    if (Math.Abs(x - x1) < 24 && Math.Abs(y - y1) < 24)
                    {
                        if (monstres[i].VieReel == 1)
                            SuccesVerification(6, perso1);
                        monstres[i].Degat(1 * Math.Max(perso1.bostAtk, perso2.bostAtk));
                    }
                }
        }

        private void GetExp(int id, int gain)
        {
            /// <summary>
            /// Permet de recupérer le maximum d'exp sur la map
            /// </summary>
            int nbrMax = 15;
            int[] exp = new int[nbrMax];
            int nbrType = 8;
            int j = 0;
            int k = nbrType - 1;
            for (int i = k; i >= 0; i--)
            {
                while (gain > i * (nbrMax - j))
                {
                    gain -= i + 1;
                    exp[i]++;
                    j++;
                }
            }

            exp = new int[]{81};

            for (int i = 0; i < exp.Length; i++)
            {
                if (exp[i] != 0)
                {
                    for (int o = 0; o < exp[i]; o++)
                    {
                        NewItem(monstres[id].Xpos + 16, monstres[id].Ypos + 16, true, i + 10, perso1);
                    }
                }
            }
        }
        /// <summary>
        /// Handles a dead monster before the caller frees its slot: death sound, live count, a
        /// static pickup, experience items in normal mode, successes, combo, score, and opening the
        /// exit with an extra score when it was the last monster.
        /// </summary>
        private void MortMonstre(int id)
        {
            /// <summary>
            /// Permet de mettre fin à un monstre
            /// </summary>

            //recupertation du type de personnage que l'on ases
            Perso perso = new Perso();
            NouvelleMusique(9);
            MonstreEnVie--;
            //On genere un hiroglyphe
            NewItem(monstres[id].Xpos + 16, monstres[id].Ypos + 16, false);
            // The temporary Perso only carries the monster's Type, in puissance, for success check
            // 8.
            perso.puissance = monstres[id].Type;

            if (modFun == false)
            {
                // Experience is (Type + 1)², one flying item per point; type 2 gives 9.
                int gain = (monstres[id].Type + 1) * (monstres[id].Type + 1);

                NewTexteAnime(monstres[id].Xpos - 6, monstres[id].Ypos - 10, "+" + gain + "Exp", 30);
                for (int i = 0; i < gain; i++)
                {
                    NewItem(monstres[id].Xpos + 16, monstres[id].Ypos + 16, true, rnd.Next(8) + 10, perso1);
                }
            }

            SuccesVerification(3, perso1);
            SuccesVerification(8, perso);
            //On met à jour le combo
            if (TempsCombo == 0)
                TempsCombo = TEMPSCOMBO;
            else
            {
                // A kill while the window is open extends it and raises Combo; a kill with the
                // window closed only opens it. The second kill of a chain shows the combo image
                // for 180 updates, later kills for 90 at a slightly different x.
                TempsCombo = TEMPSCOMBO;
                Combo++;
                SuccesVerification(7, perso1);
                if (Combo == 2)
                    NewEventImage(125, 125, 180, 1, Combo);
                else
                    if (Combo > 2)
                        NewEventImage(120, 125, 90, 1, Combo);
            }

            // Score type 6 with nbr Type + 1: base 100 × (Type + 2)² × (Lvl + 1)(Monde + 1) × the
            // shared multiplier; a type 0 monster at world 0, level 0 with Combo 1 gives 400
            // before boosts.
            Score(6, monstres[id].Type + 1);
            //on met à jour le status de la sortie
            if (MonstreEnVie == 0)
            {
                // Cell code 2 is the open exit, which players may enter; TouchePerso starts the
                // next level when a living player stands on it.
                Matrice[Xsortie, Ysortie] = 2;
                Score(6, (monstres[id].Type + 1) * 2);
            }

        }
        /// <summary>
        /// Resolves one monster against one player. The ice aura (56-pixel box) and a running dash
        /// (24) hurt the monster. A real touch needs a 24-pixel overlap, a living player who is not
        /// invincible or dashing, and a monster that is untamed, not a clone and not invincible.
        /// Then ToucherBeni tames it or AttClone turns it into the player's clone; failing those,
        /// fusion, the bubble, the shield or plain damage apply in that order.
        /// </summary>
        private void ContactPersoMonstre(int id, Perso perso)
        {
            /// <summary>
            /// Permet de savoir si un monstre touche le perso
            /// </summary>
            int x1 = monstres[id].Xpos, y1 = monstres[id].Ypos,
                x2 = perso.Xpos, y2 = perso.Ypos;
            bool ann = false;
            if (Math.Abs(x1 - x2) < 16 + 40 && Math.Abs(y1 - y2) < 16 + 40 && perso.ProtecGlace)
                monstres[id].Degat(2f * (float)perso.bostAtk);
            if (Math.Abs(x1 - x2) < 16 + 8 && Math.Abs(y1 - y2) < 16 + 8 && perso.Acceleration > 0)
                monstres[id].Degat(1f * (float)perso.bostAtk);

            if (Math.Abs(x1 - x2) < 16 + 8 && Math.Abs(y1 - y2) < 16 + 8 && perso.TempsInvinsible == 0 && perso.Mort == false && monstres[id].Annimal == false
                && monstres[id].Clone == 0 && monstres[id].TempsInvinsible == 0 && perso.Acceleration == 0)
            {
                // Type 8 cannot be tamed or cloned, but its touch still goes through the fusion,
                // bubble, shield and damage chain below.
                if (monstres[id].Type == 8)
                {
                    //on fait comme si le monstre ne bougeait pas
                }
                else
                    //on verifie si on possede la toucheBeni
                    if (perso.ToucherBeni == true)
                    {
                        monstres[id].Annimal = true;
                        SuccesVerification(4, perso);
                        perso.ToucherBeni = false;
                        ann = true;
                    }
                    else
                        if (perso.AttClone == true)
                        {
                            // The clone copies the player's speed band (1, 2 or 4) and pass
                            // abilities through its Type: 3 walls, 9 bombs, 10 both. It is snapped
                            // to the nearest cell with Direction 0, so on its next update
                            // UpdateMonstre finds it aligned and picks a direction.
                            if (perso == perso1)
                                monstres[id].Clone = 1;
                            else
                                monstres[id].Clone = 2;
                            monstres[id].VitesseMonstre = 1;
                            if (perso.VitessePerso > 2)
                                monstres[id].VitesseMonstre = 2;
                            if (perso.VitessePerso > 4)
                                monstres[id].VitesseMonstre = 4;
                            if (perso.MurPassente)
                                monstres[id].Type = 3;
                            if (perso.BombePassante)
                                monstres[id].Type = 9;
                            if (perso.MurPassente && perso.BombePassante)
                                monstres[id].Type = 10;
                            monstres[id].Xpos = 32 * ((monstres[id].Xpos + 16) / 32);
                            monstres[id].Ypos = 32 * ((monstres[id].Ypos + 16) / 32);
                            monstres[id].deplacement = 0;
                            monstres[id].Direction = 0;
                            perso.AttClone = false;
                            ann = true;
                        }
                if (ann == false)
                    //on verifie si on possede la fusion
                    if (perso.AttFusion == true)
                    {
                        // Fusion takes the monster's speed doubled, capped at 3, wall passing for
                        // types 3 and 5 and up, and a shield for type 8, then hits the monster for
                        // 20 × the attack boost.
                        int type = monstres[id].Type;
                        //gestion des bonus 
                        perso.VitessePerso = monstres[id].VitesseMonstre * 2;
                        if (perso.VitessePerso > 3)
                            perso.VitessePerso = 3;
                        //passe a travers les bloc
                        if (type == 3 || type >= 5)
                            perso.MurPassente = true;
                        if (type == 8)
                            perso.bouclier = true;
                        perso.AttFusion = false;
                        monstres[id].Degat(20 * (float)perso.bostAtk);
                    }
                    else
                        if (perso.Aquabulle)
                        {
                            monstres[id].Degat(20 * (float)perso.bostAtk);
                            perso.Aquabulle = false;
                            perso.AnnimationBulle = 3;
                        }
                        else if (perso.bouclier)
                        {
                            // The shield absorbs the touch and turns into a spell of
                            // invincibility.
                            perso.bouclier = false;
                            InvinsibiliteInstentane(perso);
                        }
                        else
                        {
                            // A remainder of VieReel / 3 strictly between 0 and 2 plays the hurt
                            // sound before the hit, e.g. VieReel 4.
                            if (perso.VieReel % 3 > 0 && perso.VieReel % 3 < 2)
                                NouvelleMusique(7);
                            perso.Degat(1f * (float)perso.bostAtk);
                        }
            }
        }
        /// <summary>
        /// Tests whether a monster may move in direction 1 up, 2 left, 3 right or 4 down by probing
        /// 2 pixels past its edge (y - 2, x - 2, x + 34, y + 34). The Blocage code depends on type:
        /// 2 empty cells only, 3 also breakable blocks (types 3, 5, 6, 7), 4 also settled bombs
        /// (type 9), 5 both (type 10); +100 while invincible also admits damaging cells. true means
        /// passable.
        /// </summary>
        private bool DirectionPosibleMonstre(int id, int direction)
        {
            /// <summary>
            /// Permet au monstres de determiner dans qu'elle direction ils peuvent allé
            /// </summary>
            bool CoupDoeil = false;
            int x = monstres[id].Xpos;
            int y = monstres[id].Ypos;

            int blocage = 2;

            if ((monstres[id].Type == 3 || monstres[id].Type == 5 || monstres[id].Type == 6) || monstres[id].Type == 7)
                blocage = 3;
            if (monstres[id].Type == 9 || monstres[id].Type == 9)
                blocage = 4;
            if (monstres[id].Type == 10)
                blocage = 5;
            if (monstres[id].TempsInvinsible != 0)
                blocage += 100;


            switch (direction)
            {
                case 1:
                    if (Blocage(x / 32, (y - 2) / 32, blocage, perso1) == true)
                        CoupDoeil = true;
                    break;
                case 2:
                    if (Blocage((x - 2) / 32, y / 32, blocage, perso1) == true)
                        CoupDoeil = true;
                    break;
                case 3:
                    if (Blocage((x + 34) / 32, y / 32, blocage, perso1) == true)
                        CoupDoeil = true;
                    break;
                case 4:
                    if (Blocage(x / 32, (y + 34) / 32, blocage, perso1) == true)
                        CoupDoeil = true;
                    break;
            }
            return CoupDoeil;
        }
        /// <summary>
        /// Chooses a direction for an aligned monster: no open side gives 5 (stay put); one open
        /// side keeps the current direction if it is still open and otherwise takes that side; two
        /// or more are drawn at random, excluding a reversal, until an open one comes up. Example:
        /// moving down (4) with up, left and down open, up is refused and left or down is taken.
        /// </summary>
        private void DirectionMonstre(int id, int x, int y)
        {
            /// <summary>
            /// Permet de choisir la direction du monstre
            /// </summary>
            int dirPossible = 0,
            direction = 0;
            int direc = monstres[id].Direction;

            int blocage = 2;

            if ((monstres[id].Type == 3 || monstres[id].Type == 5 || monstres[id].Type == 6) || monstres[id].Type == 7)
                blocage = 3;
            if (monstres[id].Type == 9 || monstres[id].Type == 9)
                blocage = 4;
            if (monstres[id].Type == 10)
                blocage = 5;
            if (monstres[id].TempsInvinsible != 0)
                blocage += 100;

            if (Blocage(x / 32, (y - 2) / 32, blocage, perso1) == true)//premiere direction
                dirPossible++;
            if (Blocage((x - 2) / 32, y / 32, blocage, perso1) == true)//deuxieme direction
                dirPossible++;
            if (Blocage((x + 34) / 32, y / 32, blocage, perso1) == true)//troisieme direction
                dirPossible++;
            if (Blocage(x / 32, (y + 34) / 32, blocage, perso1) == true)//quatrieme direction
                dirPossible++;

            switch (dirPossible)
            {
                case 0:
                    direction = 5;
                    break;
                case 1:
                    // With one open side that is not the current direction, the last matching test
                    // below decides.
                    if (DirectionPosibleMonstre(id, direc) == false)
                    {
                        if (Blocage(x / 32, (y - 2) / 32, blocage, perso1) == true)
                            direction = 1;
                        if (Blocage((x - 2) / 32, y / 32, blocage, perso1) == true)
                            direction = 2;
                        if (Blocage((x + 34) / 32, y / 32, blocage, perso1) == true)
                            direction = 3;
                        if (Blocage(x / 32, (y + 34) / 32, blocage, perso1) == true)
                            direction = 4;
                    }
                    else
                        direction = direc;
                    break;
                case 2:
                case 3:
                case 4:
                    do
                    {
                        direction = rnd.Next(4) + 1;
                    } while ((direc == 1 && direction == 4) || (direc == 4 && direction == 1) || (direc == 2 && direction == 3) || (direc == 3 && direction == 2) || DirectionPosibleMonstre(id, direction) == false);
                    break;
            }

            //on met à jour la vitesse si c'est des abeilles !
            if ((monstres[id].Type == 2 || monstres[id].Type == 6 || monstres[id].Type == 7 || monstres[id].Type == 8)
                && monstres[id].Direction != direction)
            {
                // On a turn types 2, 6, 7 and 8 re-roll speed: type 6 gets 1, 2 or 4 pixels per
                // update, the others 2 or 4. All divide 32, so monsters still land exactly on cell
                // boundaries.
                if (monstres[id].Type == 6)
                {
                    switch (rnd.Next(3))
                    {
                        case 0:
                            monstres[id].VitesseMonstre = 1;
                            break;
                        case 1:
                            monstres[id].VitesseMonstre = 2;
                            break;
                        case 2:
                            monstres[id].VitesseMonstre = 4;
                            break;
                    }
                }
                else
                {
                    switch (rnd.Next(2))
                    {
                        case 0:
                            monstres[id].VitesseMonstre = 2;
                            break;
                        case 1:
                            monstres[id].VitesseMonstre = 4;
                            break;
                    }
                }
            }

            monstres[id].Direction = direction;
        }
        /// <summary>
        /// Moves a monster by VitesseMonstre pixels unless time is stopped. First it looks at the
        /// cell its leading edge is entering (centre line, +31 for right and down) and reverses
        /// when that cell holds a bomb (3 or 4).
        /// </summary>
        private void MouvementMonstre(int id)
        {
            /// <summary>
            /// Permet de gerer la premiere phase des monstres
            /// </summary>
            int k = monstres[id].VitesseMonstre;
            if (TempsEstArrete == false)
            {
                switch (monstres[id].Direction)
                {
                    case 1:
                        if (Matrice[(monstres[id].Xpos + 16) / 32, monstres[id].Ypos / 32] == 3 || Matrice[(monstres[id].Xpos + 16) / 32, monstres[id].Ypos / 32] == 4)
                            monstres[id].Direction = 4;
                        break;
                    case 2:
                        if (Matrice[monstres[id].Xpos / 32, (monstres[id].Ypos + 16) / 32] == 3 || Matrice[monstres[id].Xpos / 32, (monstres[id].Ypos + 16) / 32] == 4)
                            monstres[id].Direction = 3;
                        break;
                    case 3:
                        if (Matrice[(monstres[id].Xpos + 31) / 32, (monstres[id].Ypos + 16) / 32] == 3 || Matrice[(monstres[id].Xpos + 31) / 32, (monstres[id].Ypos + 16) / 32] == 4)
                            monstres[id].Direction = 2;
                        break;
                    case 4:
                        if (Matrice[(monstres[id].Xpos + 16) / 32, (monstres[id].Ypos + 31) / 32] == 3 || Matrice[(monstres[id].Xpos + 16) / 32, (monstres[id].Ypos + 31) / 32] == 4)
                            monstres[id].Direction = 1;
                        break;
                }

                switch (monstres[id].Direction)
                {
                    case 1:
                        monstres[id].Ypos -= k;
                        break;
                    case 2:
                        monstres[id].Xpos -= k;
                        break;
                    case 3:
                        monstres[id].Xpos += k;
                        break;
                    case 4:
                        monstres[id].Ypos += k;
                        break;
                }
                monstres[id].MouvementAnnime();
            }
        }
        /// <summary>
        /// Per-monster update, in order: invincibility countdown, damage from a damaging cell and
        /// from each active flame on its centre cell, movement, a new direction when aligned on the
        /// grid (where clones may drop a bomb), contact with both players, madness, the type 8
        /// release countdown, and death handling.
        /// </summary>
        public void UpdateMonstre()
        {
            /// <summary>
            /// Permet de gerer complétement le monstre 
            /// </summary>
            int x = (perso1.Xpos + 16) / 32;
            int y = (perso1.Ypos + 16) / 32;
            for (int i = 0; i < nbrMonstre; i++)
            {
                if (monstres[i] != null)
                {
                    if (monstres[i].TempsInvinsible != 0)
                        monstres[i].TempsInvinsible--;

                    //on verifie si il touche une flamme
                    if (Matrice[(monstres[i].Xpos + 16) / 32, (monstres[i].Ypos + 16) / 32] == 1)
                        monstres[i].Degat(1 * Math.Max(perso1.bostAtk, perso2.bostAtk));
                    // Every harmful flame on the monster's cell hits, so overlapping explosions
                    // stack: two flames give two hits of 2 × their owner's attack boost.
                    for (int j = 0; j < NBRMAXFLAMME; j++)
                        if (flammes[j] != null)
                            if (monstres[i].Mort == false && flammes[j].NoDegat == false)
                                if (flammes[j].x == (monstres[i].Xpos + 16) / 32 && flammes[j].y == (monstres[i].Ypos + 16) / 32)
                                    monstres[i].Degat(2 * flammes[j].bostAtk);

                    if (monstres[i].Direction != 5)
                        MouvementMonstre(i);
                    // Speeds of 1, 2 or 4 keep positions on multiples of 32 at cell boundaries,
                    // which is where directions are chosen; a stuck monster (5) re-checks every
                    // update.
                    if ((monstres[i].Xpos % 32 == 0 && monstres[i].Ypos % 32 == 0) || monstres[i].Direction == 5)
                    {
                        monstres[i].deplacement = 0;
                        // A clone drops a bomb with chance 1 in 6 at each grid point through a
                        // temporary Perso carrying its owner's power, so the bomb belongs to no
                        // player (owner 0), which UpdateBombe handles.
                        if (monstres[i].Clone != 0 && rnd.Next(6) == 0)
                        {
                            Perso perso = new Perso();
                            if (monstres[i].Clone == 1)
                                perso.puissance = perso1.puissance;
                            else
                                perso.puissance = perso2.puissance;
                            perso.Xpos = monstres[i].Xpos;
                            perso.Ypos = monstres[i].Ypos;
                            PosserBombe(perso);
                        }
                        DirectionMonstre(i, monstres[i].Xpos, monstres[i].Ypos);
                    }

                    ContactPersoMonstre(i, perso1);
                    ContactPersoMonstre(i, perso2);
                    if (monstres[i].Folie)
                        FolieMonstre(i);
                    if (monstres[i].Liberation > 0)
                    {
                        monstres[i].Liberation--;
                        // When the type 8 monster's Liberation reaches 1, time restarts and up to
                        // five monsters of type 10 - vie - 2 appear in free slots on its cell with
                        // 200 updates of invincibility; nbrMonstre grows to cover the new live
                        // count.
                        if (monstres[i].Type == 8 && monstres[i].Liberation == 1)
                        {
                            TempsEstArrete = false;
                            int nbreMonstre = 5; //nbr de monstre cree
                            MonstreEnVie += 5;
                            if (MonstreEnVie > nbrMonstre)
                                nbrMonstre = MonstreEnVie;
                            for (int j = 0; j < nbrMonstre; j++)
                            {
                                if (monstres[j] == null && nbreMonstre != 0)
                                {
                                    nbreMonstre--;
                                    monstres[j] = new Monstre(monstres[i].Xpos / 32 * 32, monstres[i].Ypos / 32 * 32, 10 - monstres[i].vie - 2);
                                    monstres[j].ChargementMonstre(Content);
                                    monstres[j].TempsInvinsible = 20 * 10;//temps invinsible avant les collisions
                                    monstres[j].Direction = 0;
                                }
                            }
                        }
                    }
                    // MortMonstre runs while the slot still holds the monster, since it reads its
                    // position and type; the slot is freed afterwards.
                    if (monstres[i].Mort == true)
                    {
                        MortMonstre(i);
                        monstres[i] = null;
                    }
                }
            }
        }
        /// <summary>
        /// Animation values 0 to 7 and 16 to 23 use sprite row 1, 8 to 15 row 0, 24 and up row 2.
        /// Directions 1 up, 2 left, 3 right, 4 down map to columns 3, 1, 2, 0, shifted by 4 for
        /// tamed monsters that are not clones.
        /// </summary>
        public void DrawMonstre(SpriteBatch spriteBatch, bool MalusDisparition)
        {
            /// <summary>
            /// Affiche le monstre
            /// </summary>
            for (int i = 0; i < nbrMonstre; i++)
            {
                if (monstres[i] != null)
                {
                    int sprite = 1;
                    int dir = 0;
                    if (monstres[i].animation > 7 && monstres[i].animation < 16)
                        sprite = 0;
                    if (monstres[i].animation < 8 || (monstres[i].animation > 15 && monstres[i].animation < 24))
                        sprite = 1;
                    if (monstres[i].animation > 23)
                        sprite = 2;

                    switch (monstres[i].Direction)
                    {
                        case 1:
                            dir = 3;
                            break;
                        case 2:
                            dir = 1;
                            break;
                        case 3:
                            dir = 2;
                            break;
                        case 4:
                            dir = 0;
                            break;
                    }
                    if (monstres[i].Annimal == true && monstres[i].Clone == 0)
                        dir += 4;
                    monstres[i].DrawMonstre(spriteBatch, XEcran + XTranblement + posScreenX, YEcran + posScreenY, sprite, dir, MalusDisparition);
                }
            }
        }
        #endregion
        #region Bonus

        /// <summary>
        /// Applies one of nine maluses with equal chance (case 7 drops health to 1) and scores it.
        /// Duration follows perso1's difficulty for either player: 600 updates, 1200 on difficulty
        /// 1, 300 on difficulty 3.
        /// </summary>
        private void Malus(Perso perso)
        {
            int i = rnd.Next(9);
            switch (i)
            {
                case 0:
                    perso.MalusBombeMise = true;
                    break;
                case 1:
                    perso.MalusVitesse = true;
                    break;
                case 2:
                    perso.MalusBmbeNonPosse = true;
                    break;
                case 3:
                    perso.MalusBombeTemps = true;
                    break;
                case 4:
                    perso.MalusInverseTouche = true;
                    break;
                case 5:
                    perso.MalusTramblement = true;
                    break;
                case 6:
                    perso.MalusIllusion = true;
                    break;
                case 7:
                    perso.VieReel = 1;
                    break;
                case 8:
                    perso.MalusDisparition = true;
                    break;
            }
            Score(7, 0);
            perso.TempsMalus = 10 * 60;
            if (perso1.Difficultes == 1)
                perso.TempsMalus = 20 * 60;
            if (perso1.Difficultes == 3)
                perso.TempsMalus = 5 * 60;
        }
        /// <summary>
        /// Outside duel a life bonus first revives a partner who is dead with no lives left, at the
        /// other player's position after 240 updates, checking perso1 before perso2; otherwise the
        /// player who took it gains a life.
        /// </summary>
        private void AjouterVie(Perso perso)
        {
            /// <summary>
            /// Permet d'ajouter une vie
            /// </summary>
            if (perso1.Mort && perso1.vie == 0 && modeDefi == false)
            {
                perso1.Mort = false;
                perso1.Xpos = perso2.Xpos;
                perso1.Ypos = perso2.Ypos;
                perso1.XVirtuel = perso2.XVirtuel;
                perso1.YVirtuel = perso2.YVirtuel;
                perso1.TempsAvApparition = 240;
            }
            else
                if (perso2.Mort && perso2.vie == 0 && modeDefi == false)
                {
                    perso2.Mort = false;
                    perso2.Xpos = perso1.Xpos;
                    perso2.Ypos = perso1.Ypos;
                    perso2.XVirtuel = perso1.XVirtuel;
                    perso2.YVirtuel = perso1.YVirtuel;
                    perso2.TempsAvApparition = 240;
                }
                else
                    perso.vie++;
        }
        /// <summary>
        /// Draws a bonus type from the list for a star rating 1 to 7. Type 19 is a wildcard that
        /// redraws uniformly from 1 to 59 except 19; in duel 18, 53 and 59 become 1. Example: 3
        /// stars and NextDouble 0.5 give index 3 of 7, type 21.
        /// </summary>
        private int GetTypeBonus(int etoile, bool defi)
        {
            /// <summary>
            /// Permet d'obtenir un type de bonus suivant le nombre d'étoiles
            /// </summary>
            int[] Liste = null;
            int bonus = 1;
            switch (etoile)
            {
                case 1:
                    Liste = new int[]{0, 1, 2, 7, 12};
                    break;
                case 2:
                    Liste = new int[]{6, 19, 46, 16};
                    break;
                case 3:
                    Liste = new int[]{13, 15, 20, 21, 22, 23, 24};
                    break;
                case 4:
                    Liste = new int[]{11, 17, 55, 54, 59};
                    break;
                case 5:
                    Liste = new int[]{3, 4, 5, 8, 9, 10, 14, 18, 38, 40, 42, 44, 56};
                    break;
                case 6:
                    Liste = new int[]{26, 28, 30, 32, 37, 39, 41, 43, 45, 47, 49, 50, 51, 52, 53, 57};
                    break;
                case 7:
                    Liste = new int[]{25, 27, 29, 31, 33, 34, 35, 36, 48, 58};
                    break;
            }
            int Maxid = Liste.Length;
            //On pioche dans la liste un bonus
            double id = rnd.NextDouble();
            bonus = Liste[(int)(id * Maxid)];
            if (bonus == 19)
            {
                Liste = new int[]{1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18,
                    20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39,
                    40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 58, 59
                    };
                Maxid = Liste.Length;
                id = rnd.NextDouble();
                bonus = Liste[(int)(id * Maxid)];
            }
            if (defi)
                if (bonus == 18 || bonus == 53 || bonus == 59)
                    bonus = 1;
            return bonus;
        }
        /// <summary>
        /// Star weights out of 52: 15, 11, 8, 6, 5, 4, 3 for 1 to 7 stars, so a 7-star draw has
        /// about a 5.8% chance.
        /// </summary>
        private void ProbaDesBonusNormal()
        {
            /// <summary>
            /// Permet de déterminer les étoiles à prendre en type de bonus
            /// </summary>
            ProbaBonus = new int[]{1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 3, 3, 3, 3, 3, 3, 3, 3, 4, 4, 4, 4, 4, 4, 5, 5, 5, 5, 5, 6, 6, 6, 6, 7, 7, 7};
        }
        /// <summary>
        /// Out of 59: 14, 12, 10, 8, 6, 5, 4, the most generous of the three tables.
        /// </summary>
        private void ProbaDesBonusFacile()
        {
            /// <summary>
            /// Permet de déterminer les étoiles à prendre en type de bonus
            /// </summary>
            ProbaBonus = new int[]{1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 4, 4, 4, 4, 4, 4, 4, 4, 5, 5, 5, 5, 5, 5, 6, 6, 6, 6, 6, 7, 7, 7, 7};
        }
        /// <summary>
        /// Weighted heavily toward one star; 5, 6 and 7 stars appear only 4, 2 and 1 times.
        /// </summary>
        private void ProbaDesBonusDifficile()
        {
            /// <summary>
            /// Permet de déterminer les étoiles à prendre en type de bonus
            /// </summary>
            ProbaBonus = new int[]{1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 4, 4, 4, 4, 4, 4, 4, 5, 5, 5, 5, 6, 6, 7};
        }
        /// <summary>
        /// Twenty score pickups of types 7 to 9, chosen evenly and flying to this player.
        /// </summary>
        private void BonusScore(Perso perso)
        {
            /// <summary>
            /// Permet de donner les items de score
            /// </summary>
            int k = 0;
            for (int i = 0; i < 20; i++)
            {
                k = rnd.Next(3);
                NewItem(perso.Xpos + 16, perso.Ypos + 16, true, 7 + k, perso);
            }

        }
        /// <summary>
        /// gain experience pickups (types 10 to 17, one point each) plus a floating text; nothing
        /// in fun mode.
        /// </summary>
        private void BonusExp(Perso perso, int gain)
        {
            /// <summary>
            /// Permet de donner le bonus d'exp
            /// </summary>
            if (modFun == false)
            {

                NewTexteAnime(perso.Xpos - 6, perso.Ypos - 10, "+" + gain + "Exp", 30);
                for (int i = 0; i < gain; i++)
                {
                    NewItem(perso.Xpos + 16, perso.Ypos + 16, true, rnd.Next(8) + 10, perso);
                }
            }
        }
        /// <summary>
        /// Fifteen health pickups of type 4 or 5 (3 or 6 health each), so 45 to 90 health before
        /// the cap.
        /// </summary>
        private void BonusVieReel(Perso perso)
        {/// <summary>
            /// Permet de donner les items vie
            /// </summary>
            int k = 0;
            for (int i = 0; i < 15; i++)
            {
                k = rnd.Next(2);
                NewItem(perso.Xpos + 16, perso.Ypos + 16, true, 4 + k, perso);
            }
        }
        /// <summary>
        /// valeur × 5 fragment pickups of types 1 to 3; valeur 2 gives ten.
        /// </summary>
        private void BonusFragment(Perso perso, int valeur)
        {
            /// <summary>
            /// Permet de donner les items fragment
            /// </summary>
            int k = 0;
            for (int i = 0; i < valeur * 5; i++)
            {
                k = rnd.Next(3);
                NewItem(perso.Xpos + 16, perso.Ypos + 16, true, 1 + k, perso);
            }
        }
        /// <summary>
        /// Applies bonus type to the player, then shows its message when enabled, plays the pickup
        /// sound, adds bonus score, checks successes 1 and 2 and refreshes the icons. Larger cases
        /// repeat the single effect: 25 is five lives, 30 three speed steps, 33 ten score bursts.
        /// </summary>
        private void EffetBonus(int type, Perso perso)
        {
            /// <summary>
            /// Permet d'appliquer les effets du bonus 
            /// </summary>
            switch (type)
            {
                case 0:
                    perso.NbrBombeMax += 1;
                    break;
                case 1:
                    perso.puissance += 1;
                    break;
                case 2:
                    // Speed grows by 1 divided by the current speed, so each step adds less: 2
                    // becomes 2.5, then 2.9.
                    perso.VitessePerso += 1f / perso.VitessePerso;
                    break;
                case 3:
                    perso.Detonateur = true;
                    break;
                case 4:
                    perso.MurPassente = true;
                    break;
                case 5:
                    perso.FlamePassente = true;
                    break;
                case 6:
                    BonusScore(perso);
                    break;
                case 7:
                    Malus(perso);
                    break;
                case 8:
                    AjouterVie(perso);
                    break;
                case 9:
                    perso.BombePassante = true;
                    break;
                case 10:
                    perso.bouclier = true;
                    break;
                case 11:
                    InvinsibiliteInstentane(perso);
                    break;
                case 12:
                    BonusFragment(perso, 1);
                    break;
                case 13:
                    BonusFragment(perso, 2);
                    break;
                case 14:
                    BonusFragment(perso, 5);
                    break;
                case 15:
                    perso.Carte = true;
                    break;
                case 16:
                    perso.Boussole = true;
                    break;
                case 17:
                    // Puts a damaging cell (1) under the player, which monsters can enter only
                    // while invincible.
                    Matrice[(perso.Xpos + 16) / 32, (perso.Ypos + 16) / 32] = 1;
                    break;
                case 18:
                    TempsEstArrete = true;
                    // Adds 630 updates of stop, so several pickups stack.
                    TempsArret += 630;
                    break;
                case 20:
                    //item Vie
                    BonusVieReel(perso);
                    break;
                case 21:
                    perso.bostVie += 0.05;
                    SuccesVerification(9, perso);
                    break;
                case 22:
                    perso.bostDef += 0.05;
                    SuccesVerification(9, perso);
                    break;
                case 23:
                    perso.bostAtk += 0.05;
                    SuccesVerification(9, perso);
                    break;
                case 24:
                    perso.bostOr += 0.05;
                    SuccesVerification(9, perso);
                    break;
                case 25:
                    AjouterVie(perso);
                    AjouterVie(perso);
                    AjouterVie(perso);
                    AjouterVie(perso);
                    AjouterVie(perso);
                    break;
                case 26:
                    perso.NbrBombeMax += 3;
                    break;
                case 27:
                    perso.NbrBombeMax += 5;
                    break;
                case 28:
                    perso.puissance += 3;
                    break;
                case 29:
                    perso.puissance += 5;
                    break;
                case 30:
                    perso.VitessePerso += 1f / perso.VitessePerso;
                    perso.VitessePerso += 1f / perso.VitessePerso;
                    perso.VitessePerso += 1f / perso.VitessePerso;
                    break;
                case 31:
                    perso.VitessePerso += 1f / perso.VitessePerso;
                    perso.VitessePerso += 1f / perso.VitessePerso;
                    perso.VitessePerso += 1f / perso.VitessePerso;
                    perso.VitessePerso += 1f / perso.VitessePerso;
                    perso.VitessePerso += 1f / perso.VitessePerso;
                    break;
                case 32:
                    BonusScore(perso);
                    BonusScore(perso);
                    BonusScore(perso);
                    BonusScore(perso);
                    BonusScore(perso);
                    break;
                case 33:
                    BonusScore(perso);
                    BonusScore(perso);
                    BonusScore(perso);
                    BonusScore(perso);
                    BonusScore(perso);
                    BonusScore(perso);
                    BonusScore(perso);
                    BonusScore(perso);
                    BonusScore(perso);
                    BonusScore(perso);
                    break;
                case 34:
                    perso.bouclier = true;
                    InvinsibiliteInstentane(perso);
                    break;
                case 35:
                    perso.Detonateur = true;
                    perso.BombePassante = true;
                    break;
                case 36:
                    perso.FlamePassente = true;
                    perso.MurPassente = true;
                    break;
                case 37:
                    perso.Carte = true;
                    perso.Boussole = true;
                    break;
                case 38:
                    perso.bostVie += 0.1;
                    SuccesVerification(9, perso);
                    break;
                case 39:
                    perso.bostVie += 0.15;
                    SuccesVerification(9, perso);
                    break;
                case 40:
                    perso.bostDef += 0.1;
                    SuccesVerification(9, perso);
                    break;
                case 41:
                    perso.bostDef += 0.15;
                    SuccesVerification(9, perso);
                    break;
                case 42:
                    perso.bostAtk += 0.1;
                    SuccesVerification(9, perso);
                    break;
                case 43:
                    perso.bostAtk += 0.15;
                    SuccesVerification(9, perso);
                    break;
                case 44:
                    perso.bostOr += 0.1;
                    SuccesVerification(9, perso);
                    break;
                case 45:
                    perso.bostOr += 0.15;
                    SuccesVerification(9, perso);
                    break;
                case 46:
                    Malus(perso);
                    Malus(perso);
                    Malus(perso);
                    break;
                case 47:
                    perso.bostVie += 0.05;
                    perso.bostOr += 0.05;
                    perso.bostDef += 0.05;
                    perso.bostAtk += 0.05;
                    SuccesVerification(9, perso);
                    break;
                case 48:
                    perso.bostVie += 0.10;
                    perso.bostOr += 0.10;
                    perso.bostDef += 0.10;
                    perso.bostAtk += 0.10;
                    SuccesVerification(9, perso);
                    break;
                case 49:
                    perso.bostDef += 0.10;
                    perso.bostVie += 0.10;
                    SuccesVerification(9, perso);
                    break;
                case 50:
                    perso.bostAtk += 0.10;
                    perso.bostOr += 0.10;
                    SuccesVerification(9, perso);
                    break;
                case 51:
                    perso.bostAtk += 0.10;
                    perso.bostVie += 0.10;
                    SuccesVerification(9, perso);
                    break;
                case 52:
                    perso.bostDef += 0.10;
                    perso.bostOr += 0.10;
                    SuccesVerification(9, perso);
                    break;
                case 53:
                    TempsEstArrete = true;
                    TempsArret += 1260;
                    break;
                case 54:
                    // Sets the malus timer to 1, the same value TouchePerso sets on a death.
                    perso.TempsMalus = 1;
                    break;
                case 55:
                    BonusExp(perso, 4);
                    break;
                case 56:
                    BonusExp(perso, 8);
                    break;
                case 57:
                    BonusExp(perso, 16);
                    break;
                case 58:
                    BonusExp(perso, 32);
                    break;
                case 59:
                    perso.Acceleration = TEMPSMAXACC;
                    break;
            }
            // puissance - 1 goes to MessageBonus as nbr, which only the power-increase messages
            // display.
            if (global.AFFBonus)
                MessageBonus(type, perso.puissance - 1, perso);
            NouvelleMusique(4);
            Score(5, 0);
            SuccesVerification(1, perso);
            SuccesVerification(2, perso);
            IconeTempUpdate();
        }
        /// <summary>
        /// Per-player update: the shaking malus (a screen shake every 9 malus steps and, in duel, a
        /// 1-in-14 chance of hurting the shaken player), one step of the map-wide powers, pickup of
        /// any bonus on the player's cell, and in duel a new bonus on a random empty cell every 600
        /// updates after the first wait.
        /// </summary>
        public void UpdateBonus(Perso perso)
        {
            /// <summary>
            /// Permet de mettre à jour les bonus
            /// </summary>
            int xPerso = (perso.Xpos + 16) / 32, yPerso = (perso.Ypos + 16) / 32;

            if (perso.MalusTramblement)
            {
                if (perso.TempsMalus % 9 == 0)
                {

                    if (TempsTramblard % 18 == 0)
                        NouvelleMusique(13);
                    tempsTranblement = 8;
                }
                if (modeDefi)
                if (perso == perso1 && rnd.Next(14) == 0 && perso1.VieReel > 0)
                    perso1.Degat(4f * (float)perso.bostAtk);
                else
                    if (perso == perso2 && rnd.Next(14) == 0 && perso2.VieReel > 0)
                        perso2.Degat(4f * (float)perso.bostAtk);
            }

            PouvoirEnDuree();
            for (int i = 0; i < NBRMAXBONUS; i++)
                if (bonus[i] != null)
                {
                    // Bonuses are taken by cell, using the player's centre.
                    if (bonus[i].XBonus == xPerso && bonus[i].YBonus == yPerso)
                    {
                        EffetBonus(bonus[i].Type, perso);
                        bonus[i] = null;
                    }
                }
            if (modeDefi)
            {
                if (TempsApparBonus == 0)
                {
                    int x = 1, y = 1;
                    TempsApparBonus = 10 * 60;
                    do
                    {
                        // Positions 1 to 20; the loop redraws until it finds an empty cell.
                        x = rnd.Next(20) + 1;
                        y = rnd.Next(20) + 1;
                    } while (Matrice[x, y] != 0);
                    NouveauBonus(x, y);
                }
                else
                    TempsApparBonus--;
            }
        }
        /// <summary>
        /// A star rating from ProbaBonus, then a bonus for it; while perso1's power is below 3, a
        /// quarter of draws become type 1, the power increase.
        /// </summary>
        private int TypeBonus()
        {
            /// <summary>
            /// Role des donnée de l'étoile
            /// </summary>
            int Type = 1;
            int Bonus = 1;
            int Maxid = ProbaBonus.Length;
            double id = rnd.NextDouble();

            Type = ProbaBonus[(int)(id * Maxid)];
            Bonus = GetTypeBonus(Type, modeDefi);
            //correction bonus
            if (perso1.puissance < 3 && rnd.Next(4) == 0)
                Bonus = 1;
            return Bonus;
        }
        /// <summary>
        /// Minimap at (251, 6), 3 pixels per cell. Grid codes map to sheet columns: 0 empty, 1
        /// damaging, 2 open exit, 3 bomb (3 or 4), 4 breakable, 5 closed exit, 6 solid (7 to 9);
        /// the player uses column 7. With the compass, monsters, the living partner in two-player
        /// mode and flames are added. A code outside these reuses the previous cell's column.
        /// </summary>
        public void BonusMap(Perso perso, SpriteBatch spriteBatch)
        {
            /// <summary>
            /// Permet d'afficher la carte
            /// </summary>
            Color couleur = Color.Violet;
            int type = 0;
            for (int i = 0; i < Principal.TAILLEMATRICE; i++)
                for (int j = 0; j < Principal.TAILLEMATRICE; j++)
                {
                    switch (Matrice[i, j])
                    {
                        case 0:
                            type = 0;
                            break;
                        case 1:
                            type = 1;
                            break;
                        case 2:
                            type = 2;
                            break;
                        case 3:
                            type = 3;
                            break;
                        case 4:
                            type = 3;
                            break;
                        case 5:
                            type = 4;
                            break;
                        case 6:
                            type = 5;
                            break;
                        case 7:
                        case 8:
                        case 9:
                            type = 6;
                            break;
                    }
                    spriteBatch.Draw(PixelCarte, new Vector2(251 + i * 3, 6 + j * 3), new Rectangle(type * 3, 0, 3, 3), Color.White);
                }
            spriteBatch.Draw(PixelCarte, new Vector2(251 + (int)((perso.Xpos / 32.0) * 3), 6 + (int)((perso.Ypos / 32.0) * 3)), new Rectangle(21, 0, 3, 3), Color.White);

            //Boussole
            if (perso.Boussole)
            {
                Perso autreP;
                if (perso == perso1)
                    autreP = perso2;
                else
                    autreP = perso1;
                for (int i = 0; i < nbrMonstre; i++)
                {
                    if (monstres[i] != null)
                        spriteBatch.Draw(PixelCarte, new Vector2(251 + (int)((monstres[i].Xpos / 32.0) * 3), 6 + (int)((monstres[i].Ypos / 32.0) * 3)), new Rectangle(24, 0, 3, 3), Color.White);
                }
                if (autreP.Mort == false && Mode2Gamer)
                    spriteBatch.Draw(PixelCarte, new Vector2(251 + (int)((autreP.Xpos / 32.0) * 3), 6 + (int)((autreP.Ypos / 32.0) * 3)), new Rectangle(21, 0, 3, 3), Color.White);
                for (int i = 0; i < NBRMAXFLAMME; i++)
                {
                    if (flammes[i] != null)
                        spriteBatch.Draw(PixelCarte, new Vector2(251 + flammes[i].x * 3, 6 + flammes[i].y * 3), new Rectangle(27, 0, 3, 3), Color.White);
                }
            }
        }
        /// <summary>
        /// Same as BonusMap at 9 pixels per cell from (60, 50), using the larger pixel sheet.
        /// </summary>
        public void BonusMapMaxi(Perso perso, SpriteBatch spriteBatch)
        {
            /// <summary>
            /// Permet d'afficher la carte
            /// </summary>
            Color couleur = Color.Violet;
            int type = 0;
            for (int i = 0; i < Principal.TAILLEMATRICE; i++)
                for (int j = 0; j < Principal.TAILLEMATRICE; j++)
                {
                    switch (Matrice[i, j])
                    {
                        case 0:
                            type = 0;
                            break;
                        case 1:
                            type = 1;
                            break;
                        case 2:
                            type = 2;
                            break;
                        case 3:
                            type = 3;
                            break;
                        case 4:
                            type = 3;
                            break;
                        case 5:
                            type = 4;
                            break;
                        case 6:
                            type = 5;
                            break;
                        case 7:
                        case 8:
                        case 9:
                            type = 6;
                            break;
                    }
                    spriteBatch.Draw(PixelCarteMaxi, new Vector2(60 + i * 9, 50 + j * 9), new Rectangle(type * 9, 0, 9, 9), Color.White);
                }
            spriteBatch.Draw(PixelCarteMaxi, new Vector2(60 + (int)((perso.Xpos / 32.0) * 9), 50 + (int)((perso.Ypos / 32.0) * 9)), new Rectangle(63, 0, 9, 9), Color.White);

            //Boussole
            if (perso.Boussole)
            {
                Perso autreP;
                if (perso == perso1)
                    autreP = perso2;
                else
                    autreP = perso1;
                for (int i = 0; i < nbrMonstre; i++)
                {
                    if (monstres[i] != null)
                        spriteBatch.Draw(PixelCarteMaxi, new Vector2(60 + (int)((monstres[i].Xpos / 32.0) * 9), 50 + (int)((monstres[i].Ypos / 32.0) * 9)), new Rectangle(72, 0, 9, 9), Color.White);
                }
                if (autreP.Mort == false && Mode2Gamer)
                    spriteBatch.Draw(PixelCarteMaxi, new Vector2(60 + (int)((autreP.Xpos / 32.0) * 9), 50 + (int)((autreP.Ypos / 32.0) * 9)), new Rectangle(63, 0, 9, 9), Color.White);
                for (int i = 0; i < NBRMAXFLAMME; i++)
                {
                    if (flammes[i] != null)
                        spriteBatch.Draw(PixelCarteMaxi, new Vector2(60 + flammes[i].x * 9, 50 + flammes[i].y * 9), new Rectangle(81, 0, 9, 9), Color.White);
                }
            }
        }
        /// <summary>
        /// Creates a bonus of a random type and scores bonus points for its appearance. The slot
        /// scan stops at the last slot, so with all 60 used the last slot is replaced.
        /// </summary>
        private void NouveauBonus(int x, int y)
        {
            /// <summary>
            /// Permet de créer un bonus
            /// </summary>
            int Type = 5;
            int id = 0;
            Type = TypeBonus();
            Score(5, 0);
            while (id < NBRMAXBONUS - 1 && bonus[id] != null)
            {
                id++;
            }
            bonus[id] = new Bonus(x, y, Type);
            bonus[id].ChargementBonus(Content);
        }
        public void DrawBonus(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < NBRMAXBONUS; i++)
                if (bonus[i] != null)
                    bonus[i].DrawBonus(spriteBatch, XEcran + posScreenX, YEcran + posScreenY);
        }
        /// <summary>
        /// Draws edge arrows toward targets more than 165 pixels away on either axis: every monster
        /// in red, the living partner in two-player mode in blue, and the exit once it is open in
        /// green.
        /// </summary>
        public void Boussole(Perso perso, SpriteBatch spriteBatch)
        {

            Perso otherPerso;
            if (perso == perso1)
                otherPerso = perso2;
            else
                otherPerso = perso1;
            int DX, DY;
            for (int i = 0; i < nbrMonstre; i++)
            {
                if (monstres[i] != null)
                {
                    DX = monstres[i].Xpos - perso.Xpos;
                    DY = monstres[i].Ypos - perso.Ypos;
                    if (Math.Abs(DX) > DISTANCEBOUSSOLE || Math.Abs(DY) > DISTANCEBOUSSOLE)
                        AffBoussole(DX, DY, Math.Atan2(DY, DX), 1, spriteBatch);
                }
            }
            //autre joueur
            DX = otherPerso.Xpos - perso.Xpos;
            DY = otherPerso.Ypos - perso.Ypos;
            if ((Math.Abs(DX) > DISTANCEBOUSSOLE || Math.Abs(DY) > DISTANCEBOUSSOLE) && otherPerso.Mort == false && Mode2Gamer)
                AffBoussole(DX, DY, Math.Atan2(DY, DX), 0, spriteBatch);
            //Sortie
            DX = Xsortie * 32 - perso.Xpos;
            DY = Ysortie * 32 - perso.Ypos;
            if ((Math.Abs(DX) > DISTANCEBOUSSOLE || Math.Abs(DY) > DISTANCEBOUSSOLE) && MonstreEnVie == 0)
                AffBoussole(DX, DY, Math.Atan2(DY, DX), 2, spriteBatch);
        }
        /// <summary>
        /// Places the arrow at screen point 160 plus the offset, pinned to 10 or 310 on any axis
        /// where the offset exceeds 150, and rotates it by the angle around its centre; dx 400, dy
        /// 100 gives (310, 260).
        /// </summary>
        private void AffBoussole(int dx, int dy, double angle, int type, SpriteBatch spritebatch)
        {
            int FinalX = dx + 160, FinalY = dy + 160;
            Color couleur = Color.White;

            if (dx > 150)
                FinalX = 310;
            if (dy > 150)
                FinalY = 310;
            if (dx < -150)
                FinalX = 10;
            if (dy < -150)
                FinalY = 10;
            switch (type)
            {
                case 0:
                    couleur = Color.Blue;
                    break;
                case 1:
                    couleur = Color.Red;
                    break;
                case 2:
                    couleur = Color.Green;
                    break;
            }

            spritebatch.Draw(ImageBoussole, new Rectangle(FinalX, FinalY, 9, 9), null, couleur, (float)angle, new Vector2(5, 5), SpriteEffects.None, 0f);
        }
        /// <summary>
        /// One step of a time-stop bonus: every 60 steps the remaining count divided by 60 is
        /// shown, and at 0 monsters move again.
        /// </summary>
        public void BonusArretTemps()
        {
            TempsArret--;
            if (TempsArret % 60 == 0)
                NewEventImage(150, 290, 70, 6, TempsArret / 60);
            if (TempsArret == 0)
                TempsEstArrete = false;
        }
        /// <summary>
        /// Eight-step shake: after the decrement, steps 7 down to 1 give x offsets 2, 4, 2, 0, -2,
        /// -4, -2, with pad vibration started at step 7 and stopped at step 1; the next call stops
        /// it again and leaves the offset at 0.
        /// </summary>
        public void TranblementUpdata()
        {
            /// <summary>
            /// Permet de gerer le tremblement
            /// </summary>
            if (tempsTranblement != 0)
            {
                if (tempsTranblement == 1)
                {
                    GamePad.SetVibration(PlayerIndex.One, 0, 0);
                    GamePad.SetVibration(PlayerIndex.Two, 0, 0);
                }
                tempsTranblement--;
                XTranblement = 0;
                switch (tempsTranblement)
                {
                    case 1:
                        GamePad.SetVibration(PlayerIndex.One, 0, 0);
                        GamePad.SetVibration(PlayerIndex.Two, 0, 0);
                        XTranblement = -2;
                        break;
                    case 2:
                        XTranblement = -4;
                        break;
                    case 3:
                        XTranblement = -2;
                        break;
                    case 5:
                        XTranblement = 2;
                        break;
                    case 6:
                        XTranblement = 4;
                        break;
                    case 7:
                        XTranblement = 2;
                        GamePad.SetVibration(PlayerIndex.One, 0.3f, 0.3f);
                        GamePad.SetVibration(PlayerIndex.Two, 0.3f, 0.3f);
                        break;
                }
            }
        }
        #endregion
        #region Map

        /// <summary>
        /// Resolves one flame against the grid and one player. On a breakable block it clears the
        /// block, scores, may drop a bonus (40%, plus a second 70% roll in duel) and makes this
        /// flame and one other on that cell harmless, so the new bonus is not burned at once.
        /// Elsewhere a harmful flame removes bonuses, sets bomb fuses on its cell to 1, and hurts
        /// the player when any of four points 3 pixels around the player's centre lies in its cell.
        /// </summary>
        private void DestrctionFlamme(int id, Perso perso)
        {
            /// <summary>
            /// Permet de detruire les flamme
            /// </summary>
            int x = flammes[id].x, y = flammes[id].y;

            if (Matrice[x, y] == 5)
            {
                Score(8, 0);
                Matrice[x, y] = 0;
                if (rnd.Next(10) < PROBATOMBEBONUS || (rnd.Next(10) < 7 && modeDefi))
                    NouveauBonus(x, y);
                flammes[id].NoDegat = true;
                for (int i = 0; i < NBRMAXFLAMME; i++)
                {
                    if (flammes[i] != null)
                    {
                        if (i != id)
                            if (flammes[id].x == flammes[i].x && flammes[id].y == flammes[i].y)
                            {
                                flammes[i].NoDegat = true;
                                break;
                            }
                    }
                }
            }
            else
            {
                //On detruit les bonus
                for (int i = 0; i < NBRMAXBONUS; i++)
                {
                    if (bonus[i] != null)
                    {
                        if (bonus[i].XBonus == x && bonus[i].YBonus == y)
                            if (flammes[id].NoDegat == false)
                                bonus[i] = null;
                    }

                }
                //on detruit les bombes
                for (int i = 0; i < NBRMAXBOMBE; i++)
                {
                    if (bombes[i] != null)
                    {
                        // A fuse of 1 makes the bomb explode on UpdateBombe's next countdown step,
                        // which chains explosions.
                        if (bombes[i].Xbombe == x && bombes[i].Ybombe == y)
                            if (flammes[id].NoDegat == false)
                                bombes[i].Temps = 1;
                    }

                }
                //on degat le personnages
                if ((((x == (perso.Xpos + 19) / 32 && y == (perso.Ypos + 16) / 32) || (x == (perso.Xpos + 13) / 32 && y == (perso.Ypos + 16) / 32) || (x == (perso.Xpos + 16) / 32 && y == (perso.Ypos + 19) / 32) || (x == (perso.Xpos + 16) / 32 && y == (perso.Ypos + 13) / 32))) && flammes[id].NoDegat == false && perso.Mort == false)
                {
                    if (perso.VieReel % 3 > 0 && perso.VieReel % 3 < 2)
                        NouvelleMusique(7);
                    perso.Degat(1f * (float)flammes[id].bostAtk);
                }
            }
        }
        /// <summary>
        /// Counts each flame's life down and frees it at 0.
        /// </summary>
        public void Updateflamme()
        {
            for (int i = 0; i < NBRMAXFLAMME; i++)
            {
                Flamme Flam = flammes[i];
                if (Flam != null)
                {
                    Flam.Temps--;
                    if (flammes[i].Temps == 0)
                        flammes[i] = null;
                }
            }
        }
        /// <summary>
        /// Spreads harmlessness between flames sharing a cell, then resolves each flame for this
        /// player. Called once per player, blocks are cleared in the first call and the second one
        /// finds the cell empty.
        /// </summary>
        public void UpdateDestruction(Perso perso)
        {
            //On met à jour si une des flammes doivent dégat ou pas
            for (int i = 0; i < NBRMAXFLAMME; i++)
            {
                if (flammes[i] != null)
                {
                    for (int j = 0; j < NBRMAXFLAMME; j++)
                    {
                        if (flammes[j] != null && i != j)
                        {
                            if (flammes[i].x == flammes[j].x && flammes[i].y == flammes[j].y && flammes[j].NoDegat == true)
                            {
                                flammes[i].NoDegat = true;
                                break;
                            }
                        }
                    }
                    DestrctionFlamme(i, perso);
                }
            }
        }
        /// <summary>
        /// Same search as NewAnime: the first free slot from 1 up, else 0, which overwrites slot 0
        /// when the pool is full.
        /// </summary>
        private int FlammeVide()
        {
            int i = 0,
                id = 0;
            while (i < NBRMAXFLAMME && id == 0)
            {
                if (flammes[i] == null)
                    id = i;
                i++;
            }
            return id;
        }
        /// <summary>
        /// Spawns the flame cross for a bomb at (x, y): the centre piece, then four arms of up to
        /// puissance - 1 cells. An arm stops before a cell above 5 (closed exit or solid), and at a
        /// breakable block (5) it ends there with an end piece unless the owner has FlamePassente.
        /// A full-length arm also finishes with an end piece; puissance 3 gives two cells per arm,
        /// the second one an end. Then the bomb cell is emptied and the owner gets the bomb back.
        /// </summary>
        private void Explosion(int x, int y, Perso perso)
        {
            /// <summary>
            /// Permet de creer une explosion
            /// </summary>
            int numFlamme = 0;
            //On mets le Tremblement à fond !
            tempsTranblement = 8;

            //Lance le truc audio du boom
            NouvelleMusique(3);
            //on spawn la premiere flamme de l'explosion
            numFlamme = FlammeVide();
            flammes[numFlamme] = new Flamme(x, y, 0, perso.TypePerso, perso.bostAtk);
            flammes[numFlamme].ChargementFlamme(Content);
            //on spawn les autres
            int i;
            /*Sur les X positifs*/
            i = x + 1;
            int j = 0;
            while (Matrice[i, y] <= 5 && j < perso.puissance - 1)
            {
                numFlamme = FlammeVide();
                if (j == perso.puissance - 2)
                    flammes[numFlamme] = new Flamme(i, y, 5, perso.TypePerso, perso.bostAtk);
                else
                    flammes[numFlamme] = new Flamme(i, y, 1, perso.TypePerso, perso.bostAtk);
                // Setting j to 999 ends the arm after this block while still loading the end
                // piece.
                if (Matrice[i, y] == 5 && perso.FlamePassente == false)
                {
                    j = 999;//on l'arret direct
                    flammes[numFlamme] = new Flamme(i, y, 5, perso.TypePerso, perso.bostAtk);
                }
                j++;
                i++;
                flammes[numFlamme].ChargementFlamme(Content);
            }

            /*Sur les X negatifs*/
            i = x - 1;
            j = 0;
            while (Matrice[i, y] <= 5 && j < perso.puissance - 1)
            {
                numFlamme = FlammeVide();
                if (j == perso.puissance - 2)
                    flammes[numFlamme] = new Flamme(i, y, 4, perso.TypePerso, perso.bostAtk);
                else
                    flammes[numFlamme] = new Flamme(i, y, 1, perso.TypePerso, perso.bostAtk);
                if (Matrice[i, y] == 5 && perso.FlamePassente == false)
                {
                    flammes[numFlamme] = new Flamme(i, y, 4, perso.TypePerso, perso.bostAtk);
                    j = 999;//on l'arret direct
                }
                j++;
                i--;
                flammes[numFlamme].ChargementFlamme(Content);
            }

            /*Sur les Y positifs*/
            i = y + 1;
            j = 0;
            while (Matrice[x, i] <= 5 && j < perso.puissance - 1)
            {
                numFlamme = FlammeVide();
                if (j == perso.puissance - 2)
                    flammes[numFlamme] = new Flamme(x, i, 6, perso.TypePerso, perso.bostAtk);
                else
                    flammes[numFlamme] = new Flamme(x, i, 2, perso.TypePerso, perso.bostAtk);
                if (Matrice[x, i] == 5 && perso.FlamePassente == false)
                {
                    j = 999;//on l'arret direct
                    flammes[numFlamme] = new Flamme(x, i, 6, perso.TypePerso, perso.bostAtk);
                }
                j++;
                i++;
                flammes[numFlamme].ChargementFlamme(Content);
            }


            /*Sur les Y negatifs*/
            i = y - 1;
            j = 0;
            while (Matrice[x, i] <= 5 && j < perso.puissance - 1)
            {
                numFlamme = FlammeVide();
                if (j == perso.puissance - 2)
                    flammes[numFlamme] = new Flamme(x, i, 3, perso.TypePerso, perso.bostAtk);
                else
                    flammes[numFlamme] = new Flamme(x, i, 2, perso.TypePerso, perso.bostAtk);
                if (Matrice[x, i] == 5 && perso.FlamePassente == false)
                {
                    j = 999;//on l'arret direct
                    flammes[numFlamme] = new Flamme(x, i, 3, perso.TypePerso, perso.bostAtk);
                }
                j++;
                i--;
                flammes[numFlamme].ChargementFlamme(Content);
            }


            Matrice[x, y] = 0; //on met la case de la bombe en vide
            perso.bombeposer--;
        }
        public void DrawFlamme(SpriteBatch spriteBatch)
        {
            /// <summary>
            /// Affiche les flamme
            /// </summary>
            for (int i = 0; i < NBRMAXFLAMME; i++)
                if (flammes[i] != null)
                    flammes[i].DrawFlamme(spriteBatch, XEcran + XTranblement + posScreenX, YEcran + posScreenY);
        }
        /// <summary>
        /// Places a bomb for perso on an empty cell (0). The fuse is 100 updates, or 20 to 145 at
        /// random under the bomb-timer malus. Owner 1 or 2 is recorded by identity, so a temporary
        /// Perso such as a clone's leaves owner 0. The cell becomes 3 and the placer's bomb count
        /// rises; a busy cell or a full pool changes nothing.
        /// </summary>
        public void NewBombe(int i, int j, Perso perso)
        {
            /// <summary>
            /// Permet de gerer la création de bombe
            /// </summary>
            bool bombePossible = true;
            if (Matrice[i, j] == 0)
            {
                //on determine si on peut poser une bombe, si oui il y aura deux boucles
                int k = 0;
                while (k < 20 && bombePossible == true)
                {
                    if (bombes[k] != null)
                        if (bombes[k].Xbombe == i && bombes[k].Ybombe == j)
                            bombePossible = false;
                    k++;
                }
                if (Matrice[i, j] != 0)
                    bombePossible = false;
                if (bombePossible == true)
                {
                    int numBombe = 0,
                    temps;
                    //on determine le numéro de la bombe ou le mettre
                    k = 0;
                    while (k < NBRMAXBOMBE && numBombe == 0)
                    {
                        if (bombes[k] == null)
                            numBombe = k;
                        k++;
                    }
                    if (bombes[numBombe] == null)
                    {
                        //on determine le temps de vie de la bombe
                        if (perso.MalusBombeTemps == false)
                            temps = 100;
                        else
                        {
                            // rnd.Next(126) returns 0 to 125, so the fuse ranges from 20 to 145.
                            temps = 20 + rnd.Next(126);
                        }
                        //on creer la bombe !
                        bombes[numBombe] = new Bombe(i, j, temps);
                        if (perso == perso1)
                            bombes[numBombe].joueur = 1;
                        else if (perso == perso2)
                            bombes[numBombe].joueur = 2;
                        Matrice[i, j] = 3;
                        perso.bombeposer++;
                    }
                }
            }
        }
        /// <summary>
        /// Zeroes the fuse of every bomb owned by joueur; UpdateBombe skips the countdown for
        /// detonator holders and explodes any bomb it finds at 0.
        /// </summary>
        public void Detonation(int joueur)
        {
            /// <summary>
            /// Permet de detoner les bombes odres du joueur
            /// </summary>
            for (int i = 0; i < NBRMAXBOMBE; i++)
            {
                if (bombes[i] != null)
                {
                    if (bombes[i].joueur == joueur)
                        bombes[i].Temps = 0;
                }
            }
        }
        /// <summary>
        /// For each bomb: once no corner (2 pixels inset) of either player lies in its cell it
        /// turns from 3 to 4, which players without BombePassante cannot enter. Its fuse runs down
        /// unless its owner holds a detonator; at 0 it explodes in the owner's name, owner 0 being
        /// handed to perso2.
        /// </summary>
        public void UpdateBombe()
        {
            /// <summary>
            /// Permet de mettre fin aux bombes et de mettre à jour leur etat
            /// </summary>
            int i, j;
            for (int k = 0; k < NBRMAXBOMBE; k++)
            {
                if (bombes[k] != null)
                {
                    if (bombes[k].dur == false)
                    {
                        i = bombes[k].Xbombe;
                        j = bombes[k].Ybombe;
                        // The inset corners let the player who laid the bomb walk off it, but the
                        // cell becomes solid once every corner of both players has left.
                        if (((((perso1.Xpos + 2) / 32 != i || (perso1.Ypos + 2) / 32 != j)
                            && ((perso1.Xpos + 2) / 32 != i || (perso1.Ypos + 29) / 32 != j)
                            && ((perso1.Xpos + 29) / 32 != i || (perso1.Ypos + 2) / 32 != j)
                            && ((perso1.Xpos + 29) / 32 != i || (perso1.Ypos + 29) / 32 != j))
                            && (((perso2.Xpos + 2) / 32 != i || (perso2.Ypos + 2) / 32 != j)
                            && ((perso2.Xpos + 2) / 32 != i || (perso2.Ypos + 29) / 32 != j)
                            && ((perso2.Xpos + 29) / 32 != i || (perso2.Ypos + 2) / 32 != j)
                            && ((perso2.Xpos + 29) / 32 != i || (perso2.Ypos + 29) / 32 != j))))
                        {
                            Matrice[i, j] = 4;
                            bombes[k].dur = true;
                        }
                    }
                    if ((perso1.Detonateur == false || bombes[k].joueur != 1) && (perso2.Detonateur == false || bombes[k].joueur != 2))
                        bombes[k].Temps--;
                    if (bombes[k].Temps == 0)
                    {
                        if (bombes[k].joueur == 1)
                            Explosion(bombes[k].Xbombe, bombes[k].Ybombe, perso1);
                        else
                            Explosion(bombes[k].Xbombe, bombes[k].Ybombe, perso2);
                        // A monster clone's bomb (joueur 0) was counted for neither player, so
                        // player 2 gets back the bomb its explosion took off.
                        if (bombes[k].joueur == 0)
                            perso2.bombeposer++;
                        bombes[k] = null;
                    }
                }
            }
        }
        /// <summary>
        /// Bomb on the cell under the player's centre.
        /// </summary>
        public void PosserBombe(Perso perso)
        {
            /// <summary>
            /// Crée une bombe sur le persos
            /// </summary>
            int x = (perso.Xpos + 16) / 32;
            int y = (perso.Ypos + 16) / 32;

            NewBombe(x, y, perso);
        }
        /// <summary>
        /// Duel contact from perso's side: the ice aura hurts the other player within 56 pixels. On
        /// a 24-pixel touch with a vulnerable opponent, ToucherBeni tames them and blocks their
        /// bombs for 600 updates, AttFusion copies their item flags, AttClone copies every flag and
        /// takes the larger of each counter, and the bubble hits for 20 × the attack boost. Each
        /// power is spent once used.
        /// </summary>
        public void ContactDuel(Perso perso)
        {
            /// <summary>
            /// Evalue le contact entre les deux joueurs
            /// </summary>
            Perso p;
            if (perso == perso1)
                p = perso2;
            else
                p = perso1;
            if (Math.Abs(perso.Xpos - p.Xpos) < 16 + 40 && Math.Abs(perso.Ypos - p.Ypos) < 16 + 40 && perso.ProtecGlace)
                p.Degat(2f * (float)perso.bostAtk);
            if (Math.Abs(perso.Xpos - p.Xpos) < 16 + 8 && Math.Abs(perso.Ypos - p.Ypos) < 16 + 8 && p.TempsInvinsible == 0 && p.Mort == false)
            {
                if (perso.ToucherBeni == true)
                {
                    p.MalusBmbeNonPosse = true;
                    p.TempsMalus = 10 * 60;
                    p.Annimal = true;
                    perso.ToucherBeni = false;
                }
                else
                    if (perso.AttFusion == true)
                    {
                        if (p.Detonateur)
                            perso.Detonateur = true;
                        if (p.FlamePassente)
                            perso.FlamePassente = true;
                        if (p.MurPassente)
                            perso.MurPassente = true;
                        if (p.Boussole)
                            perso.Boussole = true;
                        if (p.bouclier)
                            perso.bouclier = true;
                        if (p.BombePassante)
                            perso.BombePassante = true;
                        if (p.Carte)
                            perso.Carte = true;
                        perso.AttFusion = false;
                    }
                    else
                        if (perso.AttClone == true)
                        {
                            if (p.Detonateur)
                                perso.Detonateur = true;
                            if (p.FlamePassente)
                                perso.FlamePassente = true;
                            if (p.MurPassente)
                                perso.MurPassente = true;
                            if (p.Boussole)
                                perso.Boussole = true;
                            if (p.bouclier)
                                perso.bouclier = true;
                            if (p.BombePassante)
                                perso.BombePassante = true;
                            if (p.Carte)
                                perso.Carte = true;
                            if (p.Annimal)
                                perso.Annimal = true;
                            if (p.Aquabulle)
                                perso.Aquabulle = true;
                            if (p.AttClone)
                                perso.AttClone = true;
                            if (p.Fragment > perso.Fragment)
                                perso.Fragment = p.Fragment;
                            if (p.NbrBombeMax > perso.NbrBombeMax)
                                perso.NbrBombeMax = p.NbrBombeMax;
                            if (p.NoProtectionVoid)
                                perso.NoProtectionVoid = true;
                            if (p.ProtecGlace)
                                perso.ProtecGlace = true;
                            if (p.SuperPouvoir > perso.SuperPouvoir)
                                perso.SuperPouvoir = p.SuperPouvoir;
                            if (p.TempsGeant > perso.TempsGeant)
                                perso.TempsGeant = p.TempsGeant;
                            if (p.TempsGlace > perso.TempsGlace)
                                perso.TempsGlace = p.TempsGlace;
                            if (p.TempsInvinsible > perso.TempsInvinsible)
                                perso.TempsInvinsible = p.TempsInvinsible;
                            if (p.TempsMalus > perso.TempsMalus)
                                perso.TempsMalus = p.TempsMalus;
                            if (p.VitessePerso > perso.VitessePerso)
                                perso.VitessePerso = p.VitessePerso;
                            if (p.VieReel > perso.VieReel)
                                perso.VieReel = p.VieReel;
                            if (p.MalusBmbeNonPosse)
                                perso.MalusBmbeNonPosse = true;
                            if (p.MalusBombeMise)
                                perso.MalusBombeMise = true;
                            if (p.MalusBombeTemps)
                                perso.MalusBombeTemps = true;
                            if (p.MalusIllusion)
                                perso.MalusIllusion = true;
                            if (p.MalusInverseTouche)
                                perso.MalusInverseTouche = true;
                            
                            if (p.MalusTramblement)
                                perso.MalusTramblement = true;
                            if (p.MalusVitesse)
                                perso.MalusVitesse = true;
                            perso.AttClone = false;
                        }
                        else
                            if (perso.Aquabulle)
                            {
                                p.Degat(20 * (float)perso.bostAtk);
                                perso.Aquabulle = false;
                                perso.AnnimationBulle = 3;
                            }
            }
        }
        /// <summary>
        /// Invincibility length follows perso1's difficulty: 800 updates, 600 on difficulty 1, 1200
        /// on difficulty 3; the icons are refreshed.
        /// </summary>
        private void InvinsibiliteInstentane(Perso perso)
        {
            /// <summary>
            /// Permet de passer le personnages en invinsible instentanement
            /// </summary>
            perso.TempsInvinsible = 800;
            if (perso1.Difficultes == 1)
                perso.TempsInvinsible = 600;
            if (perso1.Difficultes == 3)
                perso.TempsInvinsible = 1200;
            IconeTempUpdate();
        }
        /// <summary>
        /// Tries one step in direction 1 up, 2 left, 3 right or 4 down and returns whether it was
        /// allowed. After DeplacerPerso, two points one pixel either side of the leading edge's
        /// centre are tested with Blocage (true means passable); if either is blocked the virtual
        /// position is set back to the cell boundary. Otherwise the step stands, and when a leading
        /// corner is blocked the cross axis slides toward the lane centre, which eases turns into
        /// corridors.
        /// </summary>
        public bool DeplacementPerso(int mouvement, Perso perso)
        {
            /// <summary>
            /// Permet de gerer le deplacement du joueur
            /// </summary>
            bool X = false;
            switch (mouvement)
            {
                case 1:/*haut*/
                    perso.DeplacerPerso(0, -1);
                    if ((Blocage((perso.Xpos + 17) / 32, (perso.Ypos) / 32, 1, perso) && Blocage((perso.Xpos + 15) / 32, (perso.Ypos) / 32, 1, perso)) == false)
                    {
                        perso.YVirtuel = ((perso.Ypos / 32) + 1) * 32;
                    }
                    else
                    {
                        X = true;
                        perso.MouvementAnnime();
                        if (Blocage(perso.Xpos / 32, perso.Ypos / 32, 1, perso) == false || Blocage((perso.Xpos + 32 - 1) / 32, perso.Ypos / 32, 1, perso) == false)//alignement
                        {
                            // Example going up: Xpos 40 aims at column 32, dist -8; at speed 4
                            // each update slides 2 pixels until the remainder is below 2, which
                            // then snaps.
                            float dist = (perso.Xpos + 16) / 32 * 32 - perso.XVirtuel;
                            if ((int)(perso.VitessePerso / 2f) > Math.Abs(dist))
                                perso.XVirtuel = (perso.Xpos + 16) / 32 * 32;
                            else
                                perso.XVirtuel += Math.Sign(dist) * (perso.VitessePerso / 2f);
                            perso.YVirtuel = ((perso.Ypos / 32) + 1) * 32;
                        }
                    }
                    break;
                case 2://gauche
                    perso.DeplacerPerso(-1, 0);
                    if ((Blocage((perso.Xpos) / 32, (perso.Ypos + 17) / 32, 1, perso) && Blocage((perso.Xpos) / 32, (perso.Ypos + 15) / 32, 1, perso)) == false)
                    {
                        perso.XVirtuel = ((perso.Xpos / 32) + 1) * 32;
                    }
                    else
                    {
                        X = true;
                        perso.MouvementAnnime();
                        if (Blocage(perso.Xpos / 32, perso.Ypos / 32, 1, perso) == false || Blocage(perso.Xpos / 32, (perso.Ypos + 32 - 1) / 32, 1, perso) == false)//alignement
                        {
                            float dist = (perso.Ypos + 16) / 32 * 32 - perso.YVirtuel;
                            if ((int)(perso.VitessePerso / 2f) > Math.Abs(dist))
                                perso.YVirtuel = (perso.Ypos + 16) / 32 * 32;
                            else
                                perso.YVirtuel += Math.Sign(dist) * (perso.VitessePerso / 2f);
                            perso.XVirtuel = ((perso.Xpos / 32) + 1) * 32;
                        }
                    }
                    break;
                case 3:/*Droite*/
                    perso.DeplacerPerso(1, 0);
                    if ((Blocage((perso.Xpos + 31) / 32, (perso.Ypos + 17) / 32, 1, perso) && Blocage((perso.Xpos + 31) / 32, (perso.Ypos + 15) / 32, 1, perso)) == false)
                    {
                        perso.XVirtuel = (perso.Xpos / 32) * 32;
                    }
                    else
                    {
                        X = true;
                        perso.MouvementAnnime();
                        if (Blocage((perso.Xpos + 31) / 32, (perso.Ypos) / 32, 1, perso) == false || Blocage((perso.Xpos + 31) / 32, (perso.Ypos + 31) / 32, 1, perso) == false)//alignement
                        {
                            // Going right the slide step is a third of the speed instead of a
                            // half, while the snap threshold stays at half.
                            float dist = (perso.Ypos + 16) / 32 * 32 - perso.YVirtuel;
                            if ((int)(perso.VitessePerso / 2f) > Math.Abs(dist))
                                perso.YVirtuel = (perso.Ypos + 16) / 32 * 32;
                            else
                                perso.YVirtuel += Math.Sign(dist) * (perso.VitessePerso / 3f);
                            perso.XVirtuel = (perso.Xpos / 32) * 32;
                        }
                    }
                    break;
                case 4:/*bas*/
                    perso.DeplacerPerso(0, 1);
                    if ((Blocage((perso.Xpos + 17) / 32, (perso.Ypos + 31) / 32, 1, perso) && Blocage((perso.Xpos + 15) / 32, (perso.Ypos + 31) / 32, 1, perso)) == false)
                    {
                        perso.YVirtuel = (perso.Ypos / 32) * 32;
                    }
                    else
                    {
                        X = true;
                        perso.MouvementAnnime();
                        if (Blocage(perso.Xpos / 32, (perso.Ypos + 31) / 32, 1, perso) == false || Blocage((perso.Xpos + 31) / 32, (perso.Ypos + 31) / 32, 1, perso) == false)//alignement
                        {
                            float dist = (perso.Xpos + 16) / 32 * 32 - perso.XVirtuel;
                            if ((int)(perso.VitessePerso / 2f) > Math.Abs(dist))
                                perso.XVirtuel = (perso.Xpos + 16) / 32 * 32;
                            else
                                perso.XVirtuel += Math.Sign(dist) * (perso.VitessePerso / 2f);
                            perso.YVirtuel = (perso.Ypos / 32) * 32;
                        }
                    }
                    break;
            }
            perso.DeplacerPerso(0, 0);
            // Facing only changes when the step was allowed.
            if (X)
                perso.Direction = mouvement;
            return X;
        }
        /// <summary>
        /// Per-player update: death and respawn timers, the pending power, giant and ice timers,
        /// debug chords, then, unless paused or respawning, movement, bomb, detonator and power
        /// keys, the exit test, pause, and the shared perso.temps cooldown. Player 1 uses touche1
        /// in two-player mode and touche0 otherwise; player 2 uses touche2.
        /// </summary>
        public void TouchePerso(int joueur)
        {
            /// <summary>
            /// permet d'Update l'etat du perso en fonction de l'appuie d'une touche
            /// </summary>
            _keyboardState = Keyboard.GetState();
            Touche touche;
            Perso perso;
            PlayerIndex index;

            //update du clavier
            Keys[] keys = _keyboardState.GetPressedKeys();
            if (joueur == 1)
            {
                if (Mode2Gamer)
                    touche = touche1;
                else
                    touche = touche0;
                perso = perso1;
                index = PlayerIndex.One;
            }
            else
            {
                touche = touche2;
                perso = perso2;
                index = PlayerIndex.Two;
            }

            //on cherche si le perso doit arreter de mourrir
            if (perso.vie != 0 && perso.Mort == true && perso.TempsAvApparition == 0)
            {
                // A player who has just died with lives left starts a 600-update respawn countdown
                // (150 in duel); the non-zero countdown keeps this branch from running again.
                NouvelleMusique(7);
                SuccesVerification(5, perso);
                perso.TempsAvApparition = 10 * 60;
                perso.TempsMalus = 1;
                if (modeDefi)
                    perso.TempsAvApparition = 150;
                GamePad.SetVibration(PlayerIndex.One, 0, 0);
                GamePad.SetVibration(PlayerIndex.Two, 0, 0);
            }
            else
                if (perso.vie == 0 && perso.Mort == true && modeDefi)
                {
                    // In duel a player out of lives opens the exit.
                    Matrice[Xsortie, Ysortie] = 2;
                }
            if (PersoPower == joueur)
            {
                // Runs the power NewPower paid for on an earlier update.
                ActivationPower(perso);
                PersoPower = 0;
            }
            if (perso.TempsGeant != 0)
                Geant(perso);

            if (perso.ProtecGlace)
            {
                perso.TempsGlace--;
                if (perso.TempsGlace == 0)
                    perso.ProtecGlace = false;
            }

            if (perso.TempsAvApparition > 0)
            {
                perso.TempsAvApparition--;
                // Every 60 updates the remaining count divided by 60 is shown for this player.
                if (perso.TempsAvApparition % 60 == 0)
                    NewEventImage(152, 110, 70, 2, perso.TempsAvApparition / 60, joueur);
                if (perso.TempsAvApparition == 0 && perso.Mort)
                {
                    // At the end of the countdown a dead player spends a life and returns with 23
                    // health and fresh invincibility.
                    perso.vie--;
                    perso.VieReel = 23;
                    perso.Mort = false;
                    InvinsibiliteInstentane(perso);
                }
            }

            //on detecte si le pserso ne tremble pas
            if (tempsTranblement == 0)
                XTranblement = 0;

            //Debug
            if (_keyboardState.IsKeyDown(Keys.E) && _keyboardState.IsKeyDown(Keys.X))
            {
                // E with X adds one experience point.
                GainExp(1);
            }
            if (_keyboardState.IsKeyDown(Keys.R) && _keyboardState.IsKeyDown(Keys.T))
            {
                // R with T marks the level as won.
                NewLvl = true;
            }
            if (_keyboardState.IsKeyDown(Keys.L) && _keyboardState.IsKeyDown(Keys.I))
            {
                modFun = false;
            }
            if (_keyboardState.IsKeyDown(Keys.A) && _keyboardState.IsKeyDown(Keys.E))
            {
                // A with E starts a full dash.
                perso.Acceleration = TEMPSMAXACC;
            }
            if (_keyboardState.IsKeyDown(Keys.O) && _keyboardState.IsKeyDown(Keys.P))
            {
                perso.puissance = 21;
                perso.NbrBombeMax = 20;
                perso.MurPassente = true;
                perso.FlamePassente = true;
                perso.Detonateur = true;
                perso.Carte = true;
                perso.BombePassante = true;
                perso.bouclier = true;
                perso.Boussole = true;
                perso.SuperPouvoir = 256;
                perso.TempsInvinsible = 10 * 60;
                perso.vie = 30;
                perso.VitessePerso = 4;
                modFun = true;
                if (_keyboardState.IsKeyDown(Keys.I))
                    modFun = false;
                if (modFun)
                    perso1.modeFun = true;
            }
            // Controls are ignored while paused or while the respawn countdown runs.
            if (Pause == false && perso.TempsAvApparition == 0)
            {
                // A dead player with no lives left can still move, but the bomb, detonator and
                // power block below needs lives or being alive.
                if (perso.Mort == false || (perso.vie == 0 && perso.Mort))
                {
                    //Mouvement de la manette
                    bool deplace = false;
                    // Directions are tried left, right, up, down, stopping at the first that
                    // succeeds; the reversed-keys malus swaps each pair for keyboard, stick (0.3
                    // dead zone) and D-pad alike.
                    if (_keyboardState.IsKeyDown(touche.toucheGAUCHE) && perso.MalusInverseTouche == false || _keyboardState.IsKeyDown(touche.toucheDROITE) && perso.MalusInverseTouche == true
                        || (GamePad.GetState(index).ThumbSticks.Left.X < -0.3f && perso.MalusInverseTouche == false) || (GamePad.GetState(index).ThumbSticks.Left.X > 0.3f && perso.MalusInverseTouche == true)
                        || GamePad.GetState(index).DPad.Left == ButtonState.Pressed && perso.MalusInverseTouche == false || GamePad.GetState(index).DPad.Right == ButtonState.Pressed && perso.MalusInverseTouche == true)
                    {
                        // directionMemoire keeps the last requested direction for the dash.
                        perso.directionMemoire = 2;
                        deplace = DeplacementPerso(2, perso);
                    }
                    if (_keyboardState.IsKeyDown(touche.toucheDROITE) && perso.MalusInverseTouche == false || _keyboardState.IsKeyDown(touche.toucheGAUCHE) && perso.MalusInverseTouche == true
                        || (GamePad.GetState(index).ThumbSticks.Left.X > 0.3f && perso.MalusInverseTouche == false) || (GamePad.GetState(index).ThumbSticks.Left.X < -0.3f && perso.MalusInverseTouche == true)
                        || GamePad.GetState(index).DPad.Right == ButtonState.Pressed && perso.MalusInverseTouche == false || GamePad.GetState(index).DPad.Left == ButtonState.Pressed && perso.MalusInverseTouche == true)
                        if (deplace == false)
                        {
                            perso.directionMemoire = 3;
                            deplace = DeplacementPerso(3, perso);
                        }
                    if (_keyboardState.IsKeyDown(touche.toucheHAUT) && perso.MalusInverseTouche == false || _keyboardState.IsKeyDown(touche.toucheBAS) && perso.MalusInverseTouche == true
                        || (GamePad.GetState(index).ThumbSticks.Left.Y > 0.3f && perso.MalusInverseTouche == false) || (GamePad.GetState(index).ThumbSticks.Left.Y < -0.3f && perso.MalusInverseTouche == true)
                        || GamePad.GetState(index).DPad.Up == ButtonState.Pressed && perso.MalusInverseTouche == false || GamePad.GetState(index).DPad.Down == ButtonState.Pressed && perso.MalusInverseTouche == true)
                        if (deplace == false)
                        {
                            perso.directionMemoire = 1;
                            deplace = DeplacementPerso(1, perso);
                        }
                    if (_keyboardState.IsKeyDown(touche.toucheBAS) && perso.MalusInverseTouche == false || _keyboardState.IsKeyDown(touche.toucheHAUT) && perso.MalusInverseTouche == true
                        || (GamePad.GetState(index).ThumbSticks.Left.Y < -0.3f && perso.MalusInverseTouche == false) || (GamePad.GetState(index).ThumbSticks.Left.Y > 0.3f && perso.MalusInverseTouche == true)
                        || GamePad.GetState(index).DPad.Down == ButtonState.Pressed && perso.MalusInverseTouche == false || GamePad.GetState(index).DPad.Up == ButtonState.Pressed && perso.MalusInverseTouche == true)
                        if (deplace == false)
                        {
                            perso.directionMemoire = 4;
                            deplace = DeplacementPerso(4, perso);
                        }
                    // A dash keeps moving in the last requested direction when no key produced a
                    // move.
                    if (perso.Acceleration > 0)
                    {
                        perso.Acceleration--;
                        if (deplace == false)
                            deplace = DeplacementPerso(perso.directionMemoire, perso);
                    }
                }
                //test pour les touches et pour les annimations
                if (perso.vie != 0 || perso.Mort == false)
                {

                    //Poser bombe, le monstre n'as pas le droit
                    if ((_keyboardState.IsKeyDown(touche.toucheBOMBE) && perso.MalusInverseTouche == false
                        || _keyboardState.IsKeyDown(touche.toucheDETO) && perso.MalusInverseTouche == true
                        || GamePad.GetState(index).Buttons.A == ButtonState.Pressed && perso.MalusInverseTouche == false
                        || GamePad.GetState(index).Buttons.B == ButtonState.Pressed && perso.MalusInverseTouche == true || perso.MalusBombeMise
                        ) && perso.temps == 0 && perso.MalusBmbeNonPosse == false)
                    {
                        // The forced-bomb malus lays bombs every 10 updates without a key and ends
                        // by itself once the player's bombs reach the cap.
                        if (perso.bombeposer == perso.NbrBombeMax && perso.MalusBombeMise)
                            perso.MalusBombeMise = false;
                        if (perso.bombeposer < perso.NbrBombeMax)
                        {
                            PosserBombe(perso);
                            perso.temps = 10;
                        }
                    }
                    //Detonation des bombes
                    if (_keyboardState.IsKeyDown(touche.toucheDETO) && perso.MalusInverseTouche == false
                        || _keyboardState.IsKeyDown(touche.toucheBOMBE) && perso.MalusInverseTouche == true
                        || GamePad.GetState(index).Buttons.B == ButtonState.Pressed && perso.MalusInverseTouche == false
                        || GamePad.GetState(index).Buttons.A == ButtonState.Pressed && perso.MalusInverseTouche == true)
                    {
                        if (perso.Detonateur)
                            Detonation(joueur);
                        // Holding detonate runs tempsAvantMap down by 2 per update from 100;
                        // releasing it resets the value.
                        if (perso.tempsAvantMap != 0)
                            perso.tempsAvantMap -= 2;
                    }
                    else
                        perso.tempsAvantMap = 100;

                    //Powerup
                    if (_keyboardState.IsKeyDown(touche.touchePOUV) || GamePad.GetState(index).Buttons.X == ButtonState.Pressed)
                        if (perso.temps == 0)
                        {
                            // 30-update cooldown after the power key, even when NewPower cannot
                            // pay.
                            NewPower(perso);
                            perso.temps = 30;
                        }
                }
            }
            //detection des collisions entre perso et sortie
            if ((perso.Xpos + 16) / 32 == Xsortie && (perso.Ypos + 16) / 32 == Ysortie)
                if (MonstreEnVie == 0 && perso.Mort == false)
                    NewLvl = true;

            //Gestion de la mise en route du pause
            if (_keyboardState.IsKeyDown(touche.touchePAUSE) || _keyboardState.IsKeyDown(Keys.Escape) || GamePad.GetState(index).Buttons.Start == ButtonState.Pressed)
                if (perso.temps == 0)
                {
                    // Pausing also saves progression; the 25-update cooldown keeps the same press
                    // from being read again at once.
                    Pause = true;
                    perso.temps = 25;
                    SaveGlobal();
                }
            //Gestion du temporisateur lié aux touches et au powerUp
            if (perso.temps != 0)
                perso.temps--;
        }
        /// <summary>
        /// Called when a level is won. Worlds whose index % 4 is 3 have five levels (0 to 4) and
        /// the others four (0 to 3), because &amp;&amp; binds tighter than ||. Finishing a world
        /// scores the world bonus; in fun mode going past the unlocked maximum restarts from world
        /// 0, otherwise it grants PC points (2 in two-player mode) and saves. Then the next world
        /// or level loads and success 4 is checked.
        /// </summary>
        public void Gagner()
        {
            /// <summary>
            /// permet de gerer la victoire ^^
            /// </summary>
            if (Lvl == 4 || Lvl == 3 && !(Monde % 4 == 3))
            {
                Score(2, 0);
                // Monde = -1 makes NouveauMonde's increment land on world 0.
                if (perso1.modeFun)
                {
                    if (Mode2Gamer == false)
                    {
                        if (global.MondeMax < Monde + 1)
                            Monde = -1;
                    }
                    else
                        if (global.MondeMaxMulti < Monde + 1)
                            Monde = -1;
                }
                else
                {
                    global.PC += 1;
                    if (Mode2Gamer)
                        global.PC += 1;
                    SaveGlobal();
                }
                NouveauMonde();
            }
            else
            {
                Score(1, 0);
                NouveauNiveau();
            }
            SuccesVerification(4, perso1);

        }
        #endregion
        #region Draw
        /// <summary>
        /// Advances the shield and power-glow counters (0 to 47) and the ice counter (0 to 11) on
        /// every draw, so they run at drawing rate, then picks the sprite row and column the same
        /// way as DrawMonstre.
        /// </summary>
        public void DrawPerso(SpriteBatch spriteBatch, Perso perso)
        {
            /// <summary>
            /// permet de Dessiner le personnage sur le terrain
            /// </summary>
            int y, x;
            if (perso.bouclier)
            {
                perso.AnimationBouclier++;
                perso.AnimationBouclier %= 48;
            }
            if (perso.ToucherBeni || perso.AttFusion || perso.AttClone)
            {
                perso.AnimationPouvoirBeni++;
                perso.AnimationPouvoirBeni %= 48;
            }
            if (perso.ProtecGlace)
            {
                perso.AnimationGlace++;
                perso.AnimationGlace %= 12;
            }


            y = 1;
            x = 0;
            if (perso.animation > 7 && perso.animation < 16)
                y = 0;
            if (perso.animation < 8 || (perso.animation > 15 && perso.animation < 24))
                y = 1;
            if (perso.animation > 23)
                y = 2;

            switch (perso.Direction)
            {
                case 1:
                    x = 3;
                    break;
                case 2:
                    x = 1;
                    break;
                case 3:
                    x = 2;
                    break;
                case 4:
                    x = 0;
                    break;
            }

            perso.DrawPerso(spriteBatch, XEcran + XTranblement + posScreenX, YEcran + posScreenY, y, x, global.AFFAnimation);
        }
        /// <summary>
        /// Inserts score into the seven-entry table for perso1 unless in fun mode: the first of the
        /// top six entries it beats receives it and the rest shift down. If the name was in the
        /// table beforehand, later entries with that name are removed and each gap is filled from
        /// the next row, so a name keeps only its best entry. Example: A 900, Bob 500, C 300 and
        /// Bob scoring 700 gives A 900, Bob 700, Bob 500, C 300, then A 900, Bob 700, C 300.
        /// </summary>
        public void NewScore(long score)
        {
            /// <summary>
            /// test si le score fait partie des best 
            /// </summary>
            int rang = 7;
            int aC = 7;
            bool joueurBestScore = false;
            if (perso1.modeFun == false)
            {
                //test si il y a joueur dans les bests score
                for (int i = 0; i < 6; i++)
                {
                    if (bestScore.BestName[i] == perso1.Name)
                        joueurBestScore = true;
                }

                //determination du score
                for (int i = 0; i < 6; i++)
                {
                    if (score > bestScore.BestScore[i] && rang == 7)
                        rang = i;
                }
                if (rang != 7)
                {
                    if (rang == 6)
                    {
                        bestScore.BestScore[6] = score;
                        bestScore.BestName[6] = perso1.Name;
                        bestScore.TempsDeJeu[6] = perso1.TempsDeJeu;
                    }
                    else
                    {
                        //on dégoude les autres joueurs
                        for (int i = 6; i > rang; i--)
                        {
                            bestScore.BestScore[i] = bestScore.BestScore[i - 1];
                            bestScore.BestName[i] = bestScore.BestName[i - 1];
                            bestScore.TempsDeJeu[i] = bestScore.TempsDeJeu[i - 1];
                        }
                        bestScore.BestScore[rang] = score;
                        bestScore.BestName[rang] = perso1.Name;
                        bestScore.TempsDeJeu[rang] = perso1.TempsDeJeu;
                    }
                }
                if (joueurBestScore)
                {
                    //on cherche l'ancien score s'il y a
                    for (int i = 0; i < 7; i++)
                    {
                        if (bestScore.BestName[i] == perso1.Name && aC == 7)
                            aC = i;
                    }
                    for (int i = aC + 1; i < 7; i++)
                    {
                        // The first row holding the name is kept; any later row with it is
                        // cleared, then rows below move up into the gap.
                        if (bestScore.BestName[i] == perso1.Name)
                        {
                            bestScore.BestName[i] = null;
                            bestScore.TempsDeJeu[i] = 0;
                            bestScore.BestScore[i] = 0;
                        }
                        //on remonte
                        if (bestScore.BestScore[i - 1] == 0)
                        {
                            bestScore.BestScore[i - 1] = bestScore.BestScore[i];
                            bestScore.BestName[i - 1] = bestScore.BestName[i];
                            bestScore.TempsDeJeu[i - 1] = bestScore.TempsDeJeu[i];
                            bestScore.BestScore[i] = 0;
                            bestScore.TempsDeJeu[i] = 0;
                            bestScore.BestName[i] = null;
                        }
                    }
                }
            }
        }
        #endregion
        #region Score
        private void Score(int type, int nbr)
        {
            long multi = (long)(Lvl + 1) * (Lvl + 1) * (Monde + 1) * (Monde + 1) * Combo * Combo;
            long niveau = 0;
            long calcul = 0;
            switch (type)
            {
                case 1:
                case 2:
                    niveau = (long)((Math.Max(perso1.vie, perso2.vie) + 1)) * (Math.Max(perso1.vie, perso2.vie) + 1);
                    break;
                case 3:
                    niveau = (long)((Math.Max(perso1.vie, perso2.vie) + 1)) * (Math.Max(perso1.vie, perso2.vie) + 1) * (Math.Max(perso1.vie, perso2.vie) + 1);
                    break;
                case 4:
                    niveau = (long)(Lvl + 1) * (Monde + 1) * (Lvl + 1) * (Monde + 1) * (Lvl + 1) * (Monde + 1);
                    break;
                case 5:
                    niveau = (long)(Lvl + 1) * (Monde + 1);
                    break;
                case 6:
                    niveau = (long)(nbr + 1) * (nbr + 1) * (Lvl + 1) * (Monde + 1);
                    break;
                case 7:
                case 8:
                    niveau = (long)(Lvl + 1) * (Monde + 1);
                    break;
            }
            switch (type)
            {
                case 1:
                    calcul = 50;
                    break;
                case 2:
                    calcul = 250;
                    break;
                case 3:
                    calcul = 1000;
                    break;
                case 4:
                    if (nbr == 1)
                        calcul = 10;
                    if (nbr == 2)
                        calcul = 20;
                    if (nbr == 3)
                        calcul = 50;
                    break;
                case 5:
                    calcul = 50;
                    break;
                case 6:
                    calcul = 100;
                    break;
                case 7:
                    calcul = 200;
                    break;
                case 8:
                    calcul = 25;
                    break;
            }
            double bostGold = 1;
            if (Mode2Gamer)
                bostGold = perso1.bostOr + perso2.bostOr - 1;
            else
                bostGold = perso1.bostOr;

            long CalculFinal = (long)(calcul * multi * niveau * bostGold);
           
            if (perso1.Difficultes == 1)
                CalculFinal *= 2;
            else
                if (perso1.Difficultes == 3)
                    CalculFinal /= 8;
                else
                    if (perso1.Difficultes == 4)
                        CalculFinal *= 7;
            perso1.score += CalculFinal;
            global.Score += CalculFinal;
            SuccesVerification(2, perso1);
        }
        private void GainExp(int valeur)
        {
            global.EXP += valeur;
            if (global.EXP >= ExpToUp())
            {
                global.EXP -= ExpToUp();
                global.LVL++;
                LVLUP();
            }
        }
        private void LVLUP()
        {
            global.PC += 5;
            perso1.bostAtk += 0.02;
            perso1.bostDef += 0.02;
            perso1.bostOr += 0.02;
            perso1.bostVie += 0.02;
            perso2.bostAtk += 0.02;
            perso2.bostDef += 0.02;
            perso2.bostOr += 0.02;
            perso2.bostVie += 0.02;
            SaveGlobal();
            NewEventImage(117, 150, 400, 10, 0);
            NewEventImage(107, 172, 400, 11, 0);
        }
        public int ExpToUp()
        {
            return 10 + (int)(40d * Math.Log(global.LVL));
        }
        #endregion

        #region Command Map
        private bool Blocage(int x, int y, int type, Perso perso)
        {
            /// <summary>
            /// permet de determiner si la case peut etre traversee suivant le type
            /// </summary>
            //Type = Le type de la case que l'on teste 
            bool blocage = false;
            int type2 = Matrice[x, y];

            if (type >= 100)
            {
                type -= 100;
                if (type2 == 1)
                    blocage = true;
            }

            switch (type)
            {
                case 1://personnage
                    if (type2 == 1 || type2 == 2 || type2 == 3 || type2 == 4 && perso.BombePassante || type2 == 5 && perso.MurPassente)
                        blocage = true;
                    break;
            }
            if ((type == 4 || type == 5) && type2 == 4)
                blocage = true;
            if ((type == 3 || type == 5) && type2 == 5)
                blocage = true;
            if (type2 == 0)
                blocage = true;
            return blocage;
        }
        #endregion

        #region Load type
        public void NouvellePartie()
        {
            //Gère le début du jeu en 1 Monde -1 lvl
            string name;
            if (perso1 != null)
            {
                if (perso1.Name == "_")
                    perso1.Name = "Bomberman";
                name = perso1.Name;
            }
            else
                name = "Bomberman";
            if (perso1 == null)
            {
                perso1 = new Perso();
                perso2 = new Perso();
            }
            Lvl = -1;
            if (modeDefi)
            {
                modFun = true;
                perso1.Difficultes = 4;
            }
            if (modFun == false)
            {
                Monde = -1;
                //on fait défiler la première cinématique
                if (global.CinIntro)
                    NewCinematique(0);
                else
                    if (global.CinOpen)
                        NewCinematique(1);
            }
            else
                Monde--;
           
            perso1.ChargementPerso(Content, name);
            perso2.ChargementPerso(Content, name);

            if (perso1.TypePerso == perso2.TypePerso)
            {
                perso2.TypePerso = perso1.TypePerso + 1;
                if (perso2.TypePerso > 21)
                    perso2.TypePerso = 0;
            }

            if (modeDefi)
            {
                perso1.vie = 2;
                perso2.vie = 2;
            }
            NouveauMonde();
        }
        public void NouveauMonde()
        {
            Monde++;
            Lvl = -1;
            if (Monde == 20)
            {
                if (perso1.modeFun)
                    Monde = 0;
                else
                    Monde = 20;
            }
            perso1.InitalisationBonus(global.LVL);
            perso2.InitalisationBonus(global.LVL);
            NouveauNiveau();
            if (perso1.Difficultes == 2)
            {
                perso1.vie++;
                perso2.vie++;
            }
            if (perso1.Difficultes == 3)
            {
                perso1.vie += 2;
                perso2.vie += 2;
            }
            perso1.SuperPouvoir += 5;
            perso2.SuperPouvoir += 5;
        }
        public void NouveauNiveau()
        {
            if (modFun == false)
            {
                perso1.modeFun = false;
                perso2.modeFun = false;
            }
            else
            {
                perso1.modeFun = true;
                perso2.modeFun = true;
                modFun = true;
            }
            Lvl++;
            if (perso1.Mort && perso1.vie == 0)
                perso1.vie++;
            if (perso2.Mort && perso2.vie == 0)
                perso2.vie++;
            if (modeDefi)
            {
                Lvl = rnd.Next(4);
                Monde = rnd.Next(Math.Min(global.MondeMax, 19) + 1);
                perso1.InitalisationBonus(global.LVL);
                perso2.InitalisationBonus(global.LVL);
                if (perso1.vie == 1)
                    perso1.vie += 3;
                else
                    perso1.vie++;
                if (perso2.vie == 1)
                    perso2.vie += 3;
                else
                    perso2.vie++;
                TempsApparBonus = TEMPSAPPBONUSDEFI;
            }
            ChargementLvl();
            XEcran = 176;
            YEcran = 176;
        }
        private void ChargeImageLvl()
        {
            string name = "Lvl/Monde";
            name += (Monde + 1).ToString();
            name += "/Lvl";
            name += Monde.ToString();
            name += Lvl.ToString();
            if (modeDefi)
                name = "Lvl/ModeDefi/LvlD" + rnd.Next(5);
            TextureLvl = Content.Load<Texture2D>(name);
        }
        public void ChargementLvl()
        {
            Color couleur;
            int k;
            if (perso1.Mort && perso1.vie > 0)
            {
                perso1.vie--;
                perso1.Mort = false;
            }
            if (perso2.Mort && perso2.vie > 0)
            {
                perso2.vie--;
                perso2.Mort = false;
            }
            if (perso1.Difficultes == 1)
                nbrMonstre = 12 + Lvl + Monde - 3 * (Monde / 4);
            else
                if (perso1.Difficultes == 2)
                    nbrMonstre = 8 + Lvl + Monde - 4 * (Monde / 4);
                else
                    nbrMonstre = 6 + Lvl + Monde / 2 - Monde / 4;
            if (modeDefi)
                nbrMonstre = 0;

            if (Monde == 20)
            {
                int VieMax = Math.Max(perso1.vie, perso2.vie);
                Score(3, 0);
                perso1.Mort = true;
                perso1.vie = -1;
                perso2.Mort = true;
                perso2.vie = -1;
                nbrMonstre = 0;
                global.MondeMax = 20;
                if (Mode2Gamer)
                    global.MondeMaxMulti = 20;
            }

            TempsCombo = 0;
            Combo = 1;
            TempsArret = 0;
            TempsEstArrete = false;
            TempsTramblard = 0;
            TempsTrouNoir = 0;
            tempsTranblement = 0;
            PersoPower = 0;
            //proba des Bonus
            if (perso1.Difficultes == 1)
                ProbaDesBonusDifficile();
            if (perso1.Difficultes == 2)
                ProbaDesBonusNormal();
            if (perso1.Difficultes == 3)
                ProbaDesBonusFacile();
            if (modeDefi)
                ProbaDesBonusNormal();
            //proba des items
            if (perso1.Difficultes == 1)
                ProbaItemDifficile();
            if (perso1.Difficultes == 2 || modeDefi)
                ProbaItemNormal();
            if (perso1.Difficultes == 3)
                ProbaItemFacile();

            perso1.ChargementLvl();
            perso2.ChargementLvl();

            //implementations des tableaux
            lucioles = new Luciole[NBRMAXLUCIOLE];
            monstres = new Monstre[nbrMonstre];
            EvImage = new EventImage[NBRMAXEVENTIMAGE];
            if (global.AFFLvlMonde)
            {
                //Affichage Evenement
                if (Monde + 1 < 10)
                    NewEventImage(120, 50, 240, 8, Monde + 1);
                else
                    NewEventImage(110, 50, 240, 8, Monde + 1);

                NewEventImage(115, 80, 220, 9, Lvl + 1);
            }
            //mise en place de l'invinsibilité de départ
            InvinsibiliteInstentane(perso1);
            InvinsibiliteInstentane(perso2);

            //on Charge la bonne image
            ChargeImageLvl();
            Sol = Content.Load<Texture2D>("Global/Sol");
            Matrice = new int[Principal.TAILLEMATRICE, Principal.TAILLEMATRICE];
            ImageLvl = new Color[Principal.TAILLEMATRICE * Principal.TAILLEMATRICE];
            TextureLvl.GetData<Color>(ImageLvl); //image du lvl

            //on paramètre le niveau suivant l'image
            k = 0;
            for (int j = 0; j < Principal.TAILLEMATRICE; j++)
                for (int i = 0; i < Principal.TAILLEMATRICE; i++)
                {
                    couleur = ImageLvl[k];
                    //on teste le couleur
                    if (couleur.R == 0 && couleur.B == 0 && couleur.G == 255)
                    {
                        perso1.Xpos = i * 32;
                        perso1.Ypos = j * 32;
                        perso2.Xpos = i * 32;
                        perso2.Ypos = j * 32;
                    }
                    if (couleur.R == 225 && couleur.B == 255 && couleur.G == 0)
                    {
                        perso2.Xpos = i * 32;
                        perso2.Ypos = j * 32;
                    }
                    if (couleur.R == 255 && couleur.B == 255 && couleur.G == 255 && rnd.Next(100) < PROBABLOC)
                    {
                        Matrice[i, j] = 5;//Mur
                    }
                    if (couleur.R == 255 && couleur.B == 0 && couleur.G == 0)
                        Matrice[i, j] = 5;//Mur en dur
                    if (couleur.R == 0 && couleur.B == 0 && couleur.G == 0)
                        Matrice[i, j] = rnd.Next(3) + 7;//Bloc
                    if (couleur.R == 0 && couleur.B == 255 && couleur.G == 0)
                    {
                        Xsortie = i;
                        Ysortie = j;
                        Matrice[i, j] = 6;
                    }
                    k++;
                }
            //les monstres

            if (Monde == 19 && Lvl == 4)
            {
                monstres = new Monstre[50];
                nbrMonstre = 1;
                monstres[0] = new Monstre(20 / 2 * 32, 3 * 32, 8);
                monstres[0].ChargementMonstre(Content);
                StopMuz();
            }
            else
            {
                for (int x = 0; x < nbrMonstre; x++)
                {
                    int px, py;
                    do
                    {
                        px = rnd.Next(19) + 1;
                        py = rnd.Next(19) + 1;
                    } while (ImageLvl[px + py * Principal.TAILLEMATRICE].B != 255 || ImageLvl[px + py * Principal.TAILLEMATRICE].R != 255 || ImageLvl[px + py * Principal.TAILLEMATRICE].G != 255 || Matrice[px, py] != 0);
                    monstres[x] = new Monstre(px * 32, py * 32, rnd.Next(Lvl + 1) + Monde / 4);
                    monstres[x].ChargementMonstre(Content);
                }
            }
            MonstreEnVie = nbrMonstre;
            bonus = new Bonus[NBRMAXBONUS];
            bombes = new Bombe[NBRMAXBOMBE];
            flammes = new Flamme[NBRMAXFLAMME];
            Animes = new Animation[NBRMAXANIME];
            items = new Item[NBRMAXITEM];
            texteAnimes = new TexteAnime[NBRMAXTXTANIME];
            IconeBonusTemps = new int[NBRMAXICONEBONUSTEMP, 2];
            perso1.XVirtuel = perso1.Xpos;
            perso1.YVirtuel = perso1.Ypos;
            perso2.XVirtuel = perso2.Xpos;
            perso2.YVirtuel = perso2.Ypos;
            StopMuz();
            GestionMusique(false);
        }
        public void DeplacementScreen(Perso perso)
        {
            /// <summary>
            /// Met à jour l'origine de l'écran en fonction du personnage
            /// </summary>
            int X = (perso.Xpos + 16) - (XEcran + 160),
                Y = (perso.Ypos + 16) - (YEcran + 160);
            if (Mode2Gamer == false)
            {
                if (X > 8) X = 8;
                if (X < -8) X = -8;
                if (Y > 8) Y = 8;
                if (Y < -8) Y = -8;
            }
            XEcran += X;
            YEcran += Y;
        }
        public void DrawLvl(SpriteBatch spriteBatch, int perso)
        {
            /// <summary>
            /// Affiche le Terrain
            /// </summary>
            int type = 0;
            bool disparaitreMalus = false;
            if ((perso == 1 && perso1.MalusIllusion) || (perso == 2 && perso2.MalusIllusion))
                disparaitreMalus = true;
            Color colorCercle = Color.White;
            if (TempsCercle > 0)
                colorCercle = new Color(64, 64, 64);
            for (int j = 0; j < Principal.TAILLEMATRICE; j++)
                for (int i = 0; i < Principal.TAILLEMATRICE; i++)
                {
                    type = Matrice[j, i];
                    if (disparaitreMalus)
                        type = 0;
                    if (type < 6)
                        spriteBatch.Draw(Sol, new Vector2(j * 32 - XEcran + XTranblement + posScreenX, i * 32 - YEcran + posScreenY), new Rectangle(type * 32, Monde * 32, 32, 32),
                                colorCercle);
                }
            DrawAnime(spriteBatch, -XEcran + XTranblement + posScreenX, -YEcran + posScreenY, 1);
            for (int j = 0; j < Principal.TAILLEMATRICE; j++)
                for (int i = 0; i < Principal.TAILLEMATRICE; i++)
                {
                    type = Matrice[j, i];
                    if (disparaitreMalus)
                        type = 0;
                    if (type > 5)
                        spriteBatch.Draw(Sol, new Vector2(j * 32 - XEcran + XTranblement + posScreenX, i * 32 - YEcran + posScreenY), new Rectangle(type * 32, Monde * 32, 32, 32),
                                colorCercle);
                }
        }
        #endregion
        #region Serialisation
        public void SaveTouche(string filename, Touche touche)
        {
            FileStream fic;
            if (!File.Exists(Path.Combine(Environment.CurrentDirectory.ToString(), filename)))
            {
                fic = File.Create(Path.Combine(Environment.CurrentDirectory.ToString(), filename));
            }
            else
            {
                fic = File.Open(Path.Combine(Environment.CurrentDirectory.ToString(), filename), FileMode.Truncate);
            }

            touche.Save(serializer, fic);
            fic.Close();
        }
        private void LoadTouche(FileStream fic, out Touche touche)
        {
            touche = (Touche)serializer.Deserialize(fic);
        }
        public void SaveScore(string filename)
        {
            FileStream fic;
            if (!File.Exists(Path.Combine(Environment.CurrentDirectory.ToString(), filename)))
            {
                fic = File.Create(Path.Combine(Environment.CurrentDirectory.ToString(), filename));
            }
            else
            {
                fic = File.Open(Path.Combine(Environment.CurrentDirectory.ToString(), filename), FileMode.Truncate);
            }
            bestScore.Save(serializer, fic);
            fic.Close();
        }
        public void LoadGlobal(FileStream fic)
        {
            global = (Global)serializer.Deserialize(fic);
            SonOn = global.Son;
            MusiqueOn = global.Musique;
            FullScreenOn = global.PlainEcran;
            AffichageFPS = global.AffichageFPS;
            Global.Langue = global.LocalLangue;
            if (global.LVL < 1)
                global.LVL = 1;
        }
        public void SaveGlobal()
        {
            FileStream fic;
            string filename = "Sauvegarde/Progression";
            global.Musique = MusiqueOn;
            global.Son = SonOn;
            global.PlainEcran = FullScreenOn;
            global.AffichageFPS = AffichageFPS;
            global.LocalLangue = Global.Langue;

            if (!File.Exists(Path.Combine(Environment.CurrentDirectory.ToString(), filename)))
            {
                fic = File.Create(Path.Combine(Environment.CurrentDirectory.ToString(), filename));
            }
            else
            {
                fic = File.Open(Path.Combine(Environment.CurrentDirectory.ToString(), filename), FileMode.Truncate);
            }

            global.Save(serializer, fic);
            fic.Close();
        }
        private void LoadScore(FileStream fic)
        {
            bestScore = (SaveBestScore)serializer.Deserialize(fic);
        }

        public void Sauver(int Id, int joueur)
        {
            Sauvegarde[] tab = new Sauvegarde[6];
            Perso p;
            if (joueur == 1)
            {
                tab = sauvegarde1;
                p = perso1;
            }
            else
            {
                tab = sauvegarde2;
                p = perso2;
            }
            FileStream fic;
            string filename = "Sauvegarde/File" + joueur.ToString();

            if (!File.Exists(Path.Combine(Environment.CurrentDirectory.ToString(), filename)))
            {
                fic = File.Create(Path.Combine(Environment.CurrentDirectory.ToString(), filename));
            }
            else
            {
                fic = File.Open(Path.Combine(Environment.CurrentDirectory.ToString(), filename), FileMode.Truncate);
            }

            //On ajoute notre save
            if (tab[Id] == null)
            {
                tab[Id] = new Sauvegarde();
            }
            tab[Id].SuperPouvoir = p.SuperPouvoir;
            tab[Id].BombePassante = p.BombePassante;
            tab[Id].Detonateur = p.Detonateur;
            tab[Id].FlamePassente = p.FlamePassente;
            tab[Id].lvl = Lvl;
            tab[Id].monde = Monde;
            tab[Id].MalusBombeTemps = p.MalusBombeTemps;
            tab[Id].MalusBmbeNonPosse = p.MalusBmbeNonPosse;
            tab[Id].MalusBombeMise = p.MalusBombeMise;
            tab[Id].MalusVitesse = p.MalusVitesse;
            tab[Id].MurPassent = p.MurPassente;
            tab[Id].NbrBombeMax = p.NbrBombeMax;
            tab[Id].protectionInstentane = p.bouclier;
            tab[Id].puissance = p.puissance;
            tab[Id].score = p.score;
            tab[Id].TempsInvinsible = p.TempsInvinsible;
            tab[Id].TypePerso = p.TypePerso;
            tab[Id].TempsMalus = p.TempsMalus;
            tab[Id].vie = p.vie;
            tab[Id].VitessePerso = p.VitessePerso;
            tab[Id].Name = p.Name;
            tab[Id].modeFun = p.modeFun;
            tab[Id].Mort = p.Mort;
            tab[Id].mode2Gamer = Mode2Gamer;
            tab[Id].Carte = p.Carte;
            tab[Id].Boussole = p.Boussole;
            tab[Id].TempsDeJeu = p.TempsDeJeu;
            tab[Id].Aquabulle = p.Aquabulle;
            tab[Id].Difficultes = p.Difficultes;
            tab[Id].Fragment = p.Fragment;
            tab[Id].VieReel = p.VieReel;
            tab[Id].modeDefi = modeDefi;
            tab[Id].bostAtk = p.bostAtk;
            tab[Id].bostDef = p.bostDef;
            tab[Id].bostOr = p.bostOr;
            tab[Id].bostVie = p.bostVie;
            tab[Id].Classe = p.Classe;

            //Et on sauvegarde tout !
            for (int i = 0; i < 6; i++)
            {
                if (tab[i] == null)
                {
                    tab[i] = new Sauvegarde();
                }
                tab[i].Save(serializer, fic);
                if (tab[i].score == 0)
                    tab[i] = null;
            }

            fic.Close();
            NouvelleMusique(6);
        }
        public void LoadSauver(int Id, int joueur)
        {
            Sauvegarde[] tab = new Sauvegarde[6];
            Perso p;
            if (joueur == 1)
            {
                tab = sauvegarde1;
                p = perso1;
            }
            else
            {
                tab = sauvegarde2;
                p = perso2;
            }

            if (tab[Id] != null)
            {
                p.SuperPouvoir = tab[Id].SuperPouvoir;
                p.BombePassante = tab[Id].BombePassante;
                p.Detonateur = tab[Id].Detonateur;
                p.FlamePassente = tab[Id].FlamePassente;
                Lvl = tab[Id].lvl;
                Monde = tab[Id].monde;
                p.MalusBmbeNonPosse = tab[Id].MalusBmbeNonPosse;
                p.MalusBombeTemps = tab[Id].MalusBombeTemps;
                p.MalusBombeMise = tab[Id].MalusBombeMise;
                p.MalusVitesse = tab[Id].MalusVitesse;
                p.MurPassente = tab[Id].MurPassent;
                p.NbrBombeMax = tab[Id].NbrBombeMax;
                p.bouclier = tab[Id].protectionInstentane;
                p.puissance = tab[Id].puissance;
                p.score = tab[Id].score;
                p.TempsInvinsible = tab[Id].TempsInvinsible;
                p.TempsMalus = tab[Id].TempsMalus;
                p.TypePerso = tab[Id].TypePerso;
                p.vie = tab[Id].vie;
                p.VitessePerso = tab[Id].VitessePerso;
                p.Name = tab[Id].Name;
                p.modeFun = tab[Id].modeFun;
                if (p.modeFun)
                    modFun = true;
                else
                    modFun = false;
                p.Mort = tab[Id].Mort;
                Mode2Gamer = tab[Id].mode2Gamer;
                p.Carte = tab[Id].Carte;
                p.Boussole = tab[Id].Boussole;
                p.TempsDeJeu = tab[Id].TempsDeJeu;
                p.Aquabulle = tab[Id].Aquabulle;
                p.Difficultes = tab[Id].Difficultes;
                p.VieReel = tab[Id].VieReel;
                p.Fragment = tab[Id].Fragment;
                p.modeDefi = tab[Id].modeDefi;
                modeDefi = p.modeDefi;
                p.bostAtk = tab[Id].bostAtk;
                p.bostDef = tab[Id].bostDef;
                p.bostVie = tab[Id].bostVie;
                p.bostOr = tab[Id].bostOr;
                p.Classe = tab[Id].Classe;
                //Si c'est un abandon on efface la sauvegarde !
                if (perso1.Direction == 5)
                {
                    FileStream fic;
                    tab[Id] = null;
                    string filename = "Sauvegarde/File" + joueur.ToString();
                    if (!File.Exists(Path.Combine(Environment.CurrentDirectory.ToString(), filename)))
                    {
                        fic = File.Create(Path.Combine(Environment.CurrentDirectory.ToString(), filename));
                    }
                    else
                    {
                        fic = File.Open(Path.Combine(Environment.CurrentDirectory.ToString(), filename), FileMode.Truncate);
                    }
                    //Et on sauvegarde tout !
                    for (int i = 0; i < 6; i++)
                    {
                        if (tab[i] == null)
                        {
                            tab[i] = new Sauvegarde();
                        }
                        tab[i].Save(serializer, fic);
                        if (tab[i].score == 0)
                            tab[i] = null;
                    }

                    fic.Close();
                }

                if (perso1.Mort && perso1.vie == 0)
                    perso1.vie++;
                if (perso2.Mort && perso2.vie == 0)
                    perso2.vie++;
                Pause = false;
                ChargementLvl();
                NouvelleMusique(6);
            }
        }
        private bool LoadFileReadMode(string filename, out FileStream file)
        {
            bool fichier = false;
            file = null;
            string nom = filename;
            if (File.Exists(Path.Combine(Environment.CurrentDirectory.ToString(), nom)))
            {
                file = File.Open(Path.Combine(Environment.CurrentDirectory.ToString(), nom), FileMode.Open);
                fichier = true;
            }
            return fichier;
        }
        private void SaveLvl(FileStream file)
        {
            TextureLvl.GetData<Color>(ImageLvl);
            Texture2D test = Content.Load<Texture2D>("");
            test.SetData<Color>(ImageLvl);
            test.Name = "test";
            test.SaveAsPng(file, 21, 21);
        }

        #endregion

        #region Definir touche
        public bool DefinirTouche(int idTouche, int joueur)
        {
            Touche touche;
            if (joueur == 0)
                touche = touche0;
            else
                if (joueur == 1)
                    touche = touche1;
                else
                    touche = touche2;
            Keys OldTouche;
            bool Touche = false;

            KeyboardState ks = Keyboard.GetState();
            _keyboardState = Keyboard.GetState();
            Keys[] keys = _keyboardState.GetPressedKeys();
            if (ks.GetPressedKeys().Length == 1 && toucheEnfoncee == false && tempsDefinirTouche == 0)
            {
                toucheEnfoncee = true;
                OldTouche = ks.GetPressedKeys()[0];
                //on attribue la touche à la bonne variable
                switch (idTouche)
                {
                    case 1://premiere ligne
                        touche.toucheHAUT = OldTouche;
                        break;
                    case 2://deuxième ligne
                        touche.toucheBAS = OldTouche;
                        break;
                    case 3://troisieme ligne
                        touche.toucheGAUCHE = OldTouche;
                        break;
                    case 4: //quatrième ligne
                        touche.toucheDROITE = OldTouche;
                        break;
                    case 5://Cinqième ligne
                        touche.toucheBOMBE = OldTouche;
                        break;
                    case 6://sixième ligne
                        touche.toucheDETO = OldTouche;
                        break;
                    case 7://septième ligne
                        touche.touchePOUV = OldTouche;
                        break;
                    case 8:
                        touche.touchePAUSE = OldTouche;
                        break;
                }
                if (touche.touchePAUSE == Keys.Enter)
                    touche.touchePAUSE = Keys.P;
                tempsDefinirTouche = 5;//on attend 5 image
                Touche = true;
            }
            else
                if (ks.GetPressedKeys().Length == 0)
                    toucheEnfoncee = false;
            if (tempsDefinirTouche != 0)
                tempsDefinirTouche--;

            return Touche;
        }
        #endregion

        #region Entertexte
        public String Entertexte(int nbrChar)
        {
            KeyboardState ks = Keyboard.GetState();
            _keyboardState = Keyboard.GetState();

            String newLetter = null;
            if (texte.Length > 0 && _keyboardState.IsKeyDown(Keys.Back) && !toucheEnfoncee)
            {
                texte = texte.Remove(texte.Length - 1);
                toucheEnfoncee = true;
            }
            if (texte.Length < nbrChar)
            {
                if (ks.GetPressedKeys().Length == 1 && toucheEnfoncee == false)
                {
                    toucheEnfoncee = true;
                    newLetter = ks.GetPressedKeys()[0].ToString();
                    if (newLetter.ToLower() != "enter" && newLetter.ToLower() != "escape")
                    {
                        switch (newLetter.ToLower())
                        {
                            case "space":
                                newLetter = " ";
                                break;
                            case "d1":
                                newLetter = "&";
                                break;
                            case "d2":
                                newLetter = "é";
                                break;
                            case "d6":
                                newLetter = "-";
                                break;
                            case "d7":
                                newLetter = "è";
                                break;
                            case "d8":
                                newLetter = "_";
                                break;
                            case "d9":
                                newLetter = "ç";
                                break;
                            case "d0":
                                newLetter = "à";
                                break;
                            case "oem8":
                                newLetter = "!";
                                break;
                            case "oemtilde":
                                newLetter = "ù";
                                break;
                            default:
                                if (newLetter.Length != 1)
                                    newLetter = "";
                                break;
                        }

                        if (texte.Length == 0)
                            newLetter = newLetter.ToUpper();
                        else
                            newLetter = newLetter.ToLower();

                        texte += newLetter;
                    }
                }
            }
            if (ks.GetPressedKeys().Length == 0)
                toucheEnfoncee = false;
            if (texte != "")
                return texte;
            else
                return "_";
        }
        #endregion
    }
}
