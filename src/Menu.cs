/*
 * Runs one menu screen of the game, chosen by an integer type that the constructor stores and that
 * every method switches on. Chargement loads the screen's fonts and textures and sets its starting
 * selection. ToucheMenu reads the keyboard and the first gamepad into a 1-based selection, with a
 * cooldown and, on carousel screens, a sliding animation. DrawMenu renders the screen from that
 * selection and from the public Texte, Information, ListeScuces and Nombre fields, then adds a
 * three-line title. A choice or a cancel is signalled by setting selectionner, with selection -1
 * meaning cancel, and Chargement must run before DrawMenu.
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
    /// <summary>
    /// State is shared with the caller through public fields, which it both fills and reads: it
    /// writes the data a screen shows into Texte, Information, ListeScuces, Nombre and joueur, and
    /// after ToucheMenu it inspects selectionner, selection and InfoSup. Apart from the
    /// locked-entry check on Enter, nothing here resets selectionner, and nothing resets InfoSup. A
    /// flag that has been set stays set until the caller clears it or builds a new Menu.
    /// </summary>
    internal class Menu
    {
        /// <summary>
        /// Sound handles used only by type 41. Chargement loads muzeffect and makes a first
        /// instance. Selection then replaces EffetSonore on each volume step, so the preview plays
        /// at the new level.
        /// </summary>
        public SoundEffectInstance EffetSonore;
        public SoundEffect muzeffect;
        /// <summary>
        /// Screen id, 1 to 41 or 99. It picks the textures in Chargement, the entry count in
        /// Selection and the layout in DrawMenu. An id that none of those switches lists loads only
        /// the fonts, draws only the title and has a single entry.
        /// </summary>
        public int type;
        /// <summary>
        /// Current entry, 1-based on list screens. On carousels the centred item is id selection -
        /// 1. Cancelling sets it to -1. On volume screens 40 and 41 it is the percentage plus one,
        /// kept between 1 and 101 while stepping.
        /// </summary>
        public int selection;
        /// <summary>
        /// Counter whose meaning depends on type. On type 16 it is Information[0,0] + 1, used as
        /// the world tile row. On type 20 it is the credits scroll in pixels, and on 21 and 38 the
        /// count of completed achievements. On 18 and 19 it is the base of the unlock bound, and on
        /// 28 it is the 0-based character id.
        /// </summary>
        public int Nombre;
        /// <summary>
        /// Player number appended to the heading on types 5 and 32.
        /// </summary>
        public int joueur;
        /// <summary>
        /// Input cooldown, counted in ToucheMenu calls. Moves, Enter, the info key and Escape are
        /// all accepted only when it is 0. The starting value of 30 makes a new menu ignore its
        /// first 30 calls.
        /// </summary>
        private int temps;
        /// <summary>
        /// Animation tick, advanced by one per DrawMenu call and wrapped at 600. The walk cycles
        /// and the bonus flashes are derived from it.
        /// </summary>
        private int Animation;
        /// <summary>
        /// Screen-specific textures; what each slot holds depends on type. Every type listed in
        /// Chargement loads CMPetit or CMGrand into image1. DrawMenu paints image1 before the
        /// screen's other items, except on type 21, where the neighbouring achievement rows go
        /// beneath it.
        /// </summary>
        private Texture2D image1;
        private Texture2D image2;
        private Texture2D image3;
        private Texture2D image4;
        private Texture2D image5;
        private Texture2D image6;
        private Texture2D image7;
        private Texture2D image8;
        private Texture2D image9;
        private Texture2D image10;
        private KeyboardState _keyboardState;
        /// <summary>
        /// Raised by Enter or A, by Escape or B, by the W/X info key on character screens, and by
        /// the credits screen once it has scrolled past its end. ToucheMenu withdraws it again when
        /// Enter is pressed on a locked entry of type 5, 11 or 32.
        /// </summary>
        public bool selectionner;
        /// <summary>
        /// Set only by the info key on types 5, 18 and 19, together with selectionner.
        /// </summary>
        public bool InfoSup;
        private SpriteFont Police;
        private SpriteFont PoliceTitre;
        /// <summary>
        /// Score table read by type 4. Slots 0 to 5 of its BestScore, BestName and TempsDeJeu
        /// arrays are drawn.
        /// </summary>
        public SaveBestScore BestScore;
        private DataTexte dataTexte;
        /// <summary>
        /// Strings supplied by the caller. They are entry labels on key screens 8, 13 and 29 and on
        /// save screens 6 and 7, and current option values on screens 33, 35 and 37. On type 9 slot
        /// 0 holds a message, and on type 38 slots 0 to 4 hold integer text for the bars. Index 7
        /// is the highest that any screen reads.
        /// </summary>
        public string[] Texte;
        /// <summary>
        /// Numbers supplied by the caller, in 20 rows by 6 columns and laid out per type. Save
        /// screens 6 and 7 use one column per slot. Most other screens keep a single record in
        /// column 0, and the carousels and the world choice read Information[0,1] as the base of
        /// their unlock bound.
        /// </summary>
        public long[,] Information;
        /// <summary>
        /// Progress per achievement, compared with Principal.ListeMaxSucces; an equal value means
        /// complete. NbrSuccesTerminer reads it inside Chargement, so for types 21 and 38 it has to
        /// be filled before Chargement runs.
        /// </summary>
        public long[] ListeScuces;

        #region Version
        /// <summary>
        /// Passed as the argument of every credits line through LigneCredit, so the credits text
        /// can show it.
        /// </summary>
        private const string Version = "1.0.0"; // Numéro de version
        #endregion

        /// <summary>
        /// Half the slide distance in pixels on carousel screens: Anime runs up to AnimeMax * 2. A
        /// value of 0 disables sliding, so steps apply at once. A value of 20 matches the 40 px
        /// spacing of characters and classes, and 25 matches the 50 px row spacing of achievements.
        /// </summary>
        private int AnimeMax = 0;
        /// <summary>
        /// Current slide offset: 0 when idle, positive while moving forward and negative while
        /// moving back. DrawMenu subtracts it from the x of carousel items and from the y of
        /// achievement rows.
        /// </summary>
        private int Anime = 0;
        /// <summary>
        /// Allocates the data arrays and the DataTexte and SaveBestScore helpers, stores type and
        /// starts the cooldown. No content is loaded until Chargement runs. ListeScuces is sized by
        /// Principal.NBRMAXSUCCES, the same bound the achievement loops use.
        /// </summary>
        public Menu(int type)
        {
            dataTexte = new DataTexte();
            BestScore = new SaveBestScore();
            
            Texte = new string[10];
            
            Information = new long[20, 6];
            ListeScuces = new long[Principal.NBRMAXSUCCES];
            
            this.type = type;
            temps = 30;
            selectionner = false;
            InfoSup = false;
            Animation = 0;
        }
        /// <summary>
        /// Loads the two fonts and this type's textures from Content, and sets the starting
        /// selection. Most paths under Menu go through the language folder. It must run before
        /// DrawMenu, and after the caller has filled the data that types 16, 21 and 38 read here.
        /// Types 17, 20, 40, 41 and 99 leave selection as it was.
        /// </summary>
        public void Chargement(ContentManager Content)
        {
            // Cleared first, so only types 5, 18, 19, 21 and 32, which set it again below, end up
            // with a slide.
            AnimeMax = 0;
            string langue = "";
            // Global.Langue equal to 1 selects the FR asset folder; any other value selects EN.
            if (Global.Langue == 1)
                langue = "FR";
            else
                langue = "EN";
            Police = Content.Load<SpriteFont>("Global/Info");
            PoliceTitre = Content.Load<SpriteFont>("Menu/PoliceTitre");
            switch (type)
            {
                case 1:
                    // Types 1, 22 and 39 open on their second entry. The other types that set
                    // selection here open on the first, except type 31.
                    selection = 2;
                    image1 = Content.Load<Texture2D>("Menu/CMPetit");
                    image2 = Content.Load<Texture2D>("Menu/" + langue + "/Next");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/Save");
                    image4 = Content.Load<Texture2D>("Menu/" + langue + "/Principal/Exit");
                    break;
                case 2:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMPetit");
                    image2 = Content.Load<Texture2D>("Menu/" + langue + "/Reprendre");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/Principal/Succes");
                    image4 = Content.Load<Texture2D>("Menu/" + langue + "/Info/Status");
                    image5 = Content.Load<Texture2D>("Menu/" + langue + "/Principal/Config");
                    image6 = Content.Load<Texture2D>("Menu/" + langue + "/Principal/Exit");
                    break;
                case 3:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/" + langue + "/Principal/NewGame");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/Principal/Load");
                    image4 = Content.Load<Texture2D>("Menu/" + langue + "/Principal/scoreLoad");
                    image5 = Content.Load<Texture2D>("Menu/" + langue + "/Principal/Config");
                    image6 = Content.Load<Texture2D>("Menu/" + langue + "/Principal/Succes");
                    image7 = Content.Load<Texture2D>("Menu/" + langue + "/Principal/Credit");
                    image8 = Content.Load<Texture2D>("Menu/" + langue + "/Principal/Exit");
                    break;
                case 4:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/Score/1er");
                    image3 = Content.Load<Texture2D>("Menu/Score/2eme");
                    image4 = Content.Load<Texture2D>("Menu/Score/3eme");
                    image5 = Content.Load<Texture2D>("Menu/Score/4eme");
                    image6 = Content.Load<Texture2D>("Menu/Score/5eme");
                    image7 = Content.Load<Texture2D>("Menu/Score/6eme");
                    break;
                case 5:
                    // Character carousel built from the Global/Perso sheet with Menu/Lock
                    // overlays. Selection 1 centres character id 0.
                    AnimeMax = 20;
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Global/Perso");
                    image3 = Content.Load<Texture2D>("Menu/Lock");
                    break;
                case 6:
                case 7:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/" + langue + "/Parties/Partie1");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/Parties/Partie2");
                    image4 = Content.Load<Texture2D>("Menu/" + langue + "/Parties/Partie3");
                    image5 = Content.Load<Texture2D>("Menu/" + langue + "/Parties/Partie4");
                    image6 = Content.Load<Texture2D>("Menu/" + langue + "/Parties/Partie5");
                    image7 = Content.Load<Texture2D>("Menu/" + langue + "/Parties/Partie6");
                    image8 = Content.Load<Texture2D>("Global/Perso");
                    break;
                case 8:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/HAUT");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/BAS");
                    image4 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/GAUCHE");
                    image5 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/DROITE");
                    image6 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/BOMBE");
                    image7 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/DETONATEUR");
                    image8 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/POUVOIR");
                    image9 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/PAUSE");
                    break;
                case 9:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    break;
                case 10:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/" + langue + "/Mode/ModeStory");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/Mode/ModeLibre");
                    image4 = Content.Load<Texture2D>("Menu/" + langue + "/Mode/ModeDefi");
                    break;
                case 11:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/GAUCHE");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/DROITE");
                    image4 = Content.Load<Texture2D>("Global/Sol");
                    image5 = Content.Load<Texture2D>("Menu/Lock");
                    break;
                case 12:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/" + langue + "/1Joueur");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/2Joueur");
                    break;
                case 13:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/HAUT");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/BAS");
                    image4 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/GAUCHE");
                    image5 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/DROITE");
                    image6 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/BOMBE");
                    image7 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/DETONATEUR");
                    image8 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/POUVOIR");
                    image9 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/PAUSE");
                    break;
                case 14:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/" + langue + "/Options/Affichage");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/Options/Touche");
                    image4 = Content.Load<Texture2D>("Menu/" + langue + "/Options/Audio");
                    image5 = Content.Load<Texture2D>("Menu/" + langue + "/Options/Profil");
                    image6 = Content.Load<Texture2D>("Menu/" + langue + "/Options/Cinematique");
                    image7 = Content.Load<Texture2D>("Menu/" + langue + "/Principal/Exit");
                    break;
                case 15:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Global/Perso");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/GO");
                    break;
                case 16:
                    selection = 1;
                    // Reads Information[0,0] at load time, so the caller has to fill Information
                    // before calling Chargement on this type. DrawMenu uses Nombre - 1 as the
                    // world tile row.
                    Nombre = (int)Information[0, 0] + 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Global/Perso");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/Next");
                    image4 = Content.Load<Texture2D>("Global/Sol");
                    image5 = Content.Load<Texture2D>("Menu/" + langue + "/ChangePerso");
                    break;
                case 17:
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    break;
                case 18:
                case 19:
                    selection = 1;
                    AnimeMax = 20;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Global/Perso");
                    image3 = Content.Load<Texture2D>("Menu/Lock");
                    break;
                case 20:
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    Nombre = 0;
                    break;
                case 21:
                    // The achievement list loads the bar, lock and icon sheets. DrawSucces draws
                    // each row's bar from image2 and its icon from image4.
                    AnimeMax = 25;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/BarreSuc");
                    image3 = Content.Load<Texture2D>("Menu/Lock");
                    image4 = Content.Load<Texture2D>("Menu/IconeSucces");
                    // Count of completed achievements, shown in the title as Nombre/NBRMAXSUCCES.
                    Nombre = NbrSuccesTerminer();
                    selection = 1;
                    break;
                case 22:
                    selection = 2;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/" + langue + "/Difficultes/Difficile");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/Difficultes/Normal");
                    image4 = Content.Load<Texture2D>("Menu/" + langue + "/Difficultes/Facile");
                    break;
                case 23:
                case 24:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Global/Perso");
                    image3 = Content.Load<Texture2D>("Menu/Affinite");
                    image5 = Content.Load<Texture2D>("Global/Bonus");
                    image7 = Content.Load<Texture2D>("Global/AnimeBonus");
                    break;
                case 25:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/" + langue + "/Info/Monde");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/Info/Joueur1");
                    image4 = Content.Load<Texture2D>("Menu/" + langue + "/Retour");
                    break;
                case 26:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/" + langue + "/Info/Monde");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/Info/Joueur1");
                    image4 = Content.Load<Texture2D>("Menu/" + langue + "/Info/Joueur2");
                    image5 = Content.Load<Texture2D>("Menu/" + langue + "/Retour");
                    break;
                case 27:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Global/Sol");
                    image3 = Content.Load<Texture2D>("Menu/Affinite");
                    break;
                case 28:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Global/Perso");
                    image3 = Content.Load<Texture2D>("Menu/Affinite");
                    image5 = Content.Load<Texture2D>("Global/Bonus");
                    image6 = Content.Load<Texture2D>("Message/Portrait");
                    break;
                case 29:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/HAUT");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/BAS");
                    image4 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/GAUCHE");
                    image5 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/DROITE");
                    image6 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/BOMBE");
                    image7 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/DETONATEUR");
                    image8 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/POUVOIR");
                    image9 = Content.Load<Texture2D>("Menu/" + langue + "/Touches/PAUSE");
                    break;
                case 30:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/" + langue + "/Options/Touche1");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/Options/Touche2");
                    image4 = Content.Load<Texture2D>("Menu/" + langue + "/Retour");
                    break;
                case 31:
                    // Starts on the entry that matches Global.Langue. A value of 1 highlights the
                    // FR image in image2, and 2 highlights the EN image in image3.
                    selection = Global.Langue;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/FR/FR");
                    image3 = Content.Load<Texture2D>("Menu/EN/AN");
                    break;
                case 32:
                    selection = 1;
                    AnimeMax = 20;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Global/Classe");
                    image3 = Content.Load<Texture2D>("Menu/Lock");
                    image4 = Content.Load<Texture2D>("Global/BarreClasse");
                    break;
                case 33:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/" + langue + "/Options/Langue");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/Options/PlainEcran");
                    image4 = Content.Load<Texture2D>("Menu/" + langue + "/Options/Animation");
                    image5 = Content.Load<Texture2D>("Menu/" + langue + "/Options/SuccesDebloque");
                    image6 = Content.Load<Texture2D>("Menu/" + langue + "/Options/AffNbrMonde");
                    image7 = Content.Load<Texture2D>("Menu/" + langue + "/Options/NomPouvoir");
                    image8 = Content.Load<Texture2D>("Menu/" + langue + "/Options/NomBonus");
                    image9 = Content.Load<Texture2D>("Menu/" + langue + "/Options/FPS");
                    image10 = Content.Load<Texture2D>("Menu/" + langue + "/Retour");
                    break;
                case 34:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/" + langue + "/Options/Touche1Joueur");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/Options/Touche2Joueurs");
                    image4 = Content.Load<Texture2D>("Menu/" + langue + "/Retour");
                    break;
                case 35:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/" + langue + "/Options/Musique");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/Options/VolumeMuz");
                    image4 = Content.Load<Texture2D>("Menu/" + langue + "/Options/EffetSon");
                    image5 = Content.Load<Texture2D>("Menu/" + langue + "/Options/VolumeMuz");
                    image6 = Content.Load<Texture2D>("Menu/" + langue + "/Retour");
                    break;
                case 36:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/" + langue + "/Options/Information");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/Options/SupprProfil");
                    image4 = Content.Load<Texture2D>("Menu/" + langue + "/Retour");
                    break;
                case 37:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/" + langue + "/Options/CinIntro");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/Options/CinOpening");
                    image4 = Content.Load<Texture2D>("Menu/" + langue + "/Options/CinMonde");
                    image5 = Content.Load<Texture2D>("Menu/" + langue + "/Options/CinFin");
                    image6 = Content.Load<Texture2D>("Menu/" + langue + "/Retour");
                    break;
                case 38:
                    selection = 1;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/BarreExp");
                    image3 = Content.Load<Texture2D>("Menu/BarreMonde");
                    image4 = Content.Load<Texture2D>("Menu/BarreProgress");
                    image5 = Content.Load<Texture2D>("Menu/BarreProgressMonde");
                    Nombre = NbrSuccesTerminer();
                    break;
                case 39:
                    selection = 2;
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    image2 = Content.Load<Texture2D>("Menu/" + langue + "/Options/SupprProfil");
                    image3 = Content.Load<Texture2D>("Menu/" + langue + "/Retour");
                    break;
                case 40:
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    break;
                case 41:
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    // Only this type loads a sound. Selection uses muzeffect for the volume
                    // preview, so this load has to happen before the first step on type 41.
                    muzeffect = Content.Load<SoundEffect>("Son/Effet/Valider");
                    EffetSonore = muzeffect.CreateInstance();
                    break;
                case 99:
                    image1 = Content.Load<Texture2D>("Menu/CMGrand");
                    break;
            }
        }
        private void AffTitre(SpriteBatch spriteBatch)
        {
            string ligne1 = dataTexte.LigneTexte(1, type, 1);
            string ligne2 = dataTexte.LigneTexte(1, type, 2);
            // The achievement screen passes a progress string as an argument to its second line,
            // for example 12/30 when 12 of 30 are complete.
            if (type == 21)
                ligne2 = dataTexte.LigneTexte(1, type, 2, Nombre.ToString() + "/" + Principal.NBRMAXSUCCES.ToString());
            string ligne3 = dataTexte.LigneTexte(1, type, 3);
            Vector2 taille = PoliceTitre.MeasureString(ligne1);
            spriteBatch.DrawString(PoliceTitre, ligne1, new Vector2(160f - taille.X / 2f, 20f), Color.Gold);
            taille = PoliceTitre.MeasureString(ligne2);
            spriteBatch.DrawString(PoliceTitre, ligne2, new Vector2(160f - taille.X / 2f, 60f), Color.Gold);
            taille = PoliceTitre.MeasureString(ligne3);
            spriteBatch.DrawString(PoliceTitre, ligne3, new Vector2(160f - taille.X / 2f, 100f), Color.Gold);
        }
        /// <summary>
        /// Draws the 32x32 cell at column Xbonus, row Ybonus of image5 at (x, y), then overlays an
        /// animated frame from image7 during part of each cycle. It is called from types 23 and 24,
        /// which load Global/Bonus into image5 and Global/AnimeBonus into image7.
        /// </summary>
        private void AffBonus(int x, int y, int Xbonus, int Ybonus, int animation, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(image5, new Vector2(x, y), new Rectangle(Xbonus * 32, Ybonus * 32, 32, 32), Color.White);
            // The overlay runs during the first 48 of every 150 ticks of the Animation field. It
            // shows 24 frames of 2 ticks each, starting at x 32; at tick 10 the frame is at x = 32
            // + 5*32 = 192. Since every call reads the same field, all bonuses on screen flash
            // together.
            if (Animation % 150 < 48)
                spriteBatch.Draw(image7, new Vector2(x, y), new Rectangle(32 + (Animation % 150) / 2 * 32, 0, 32, 32), Color.White);
        }
        /// <summary>
        /// Lays out the eight key-binding entries of types 8, 13 and 29 in two columns of four,
        /// with icons image2 to image9 and labels Texte[0] to Texte[7]. The entry whose position
        /// equals selection is drawn at full brightness with gold text. The others are greyed to
        /// 125 with dark gold text. The couleurG and couleur arguments are overwritten before they
        /// are used.
        /// </summary>
        private void AffTouches(Color couleurG, int couleur, SpriteBatch spriteBatch)
        {
            // Dark gold for the labels of entries that are not selected.
            Color couleurGSombre = new Color(150, 110, 0, 255);
            spriteBatch.Draw(image1, new Vector2(0.0f, 0.0f), Color.White);
            couleurG = Color.Gold;
            couleur = 255;
            if (selection != 1)
            {
                couleurG = couleurGSombre;
                couleur = 125;
            }
            spriteBatch.Draw(image2, new Vector2(20f, 150f), new Color(couleur, couleur, couleur));
            spriteBatch.DrawString(Police, Texte[0], new Vector2(60f, 152f), couleurG);
            couleurG = Color.Gold;
            couleur = 255;
            if (selection != 2)
            {
                couleurG = couleurGSombre;
                couleur = 125;
            }
            spriteBatch.Draw(image3, new Vector2(20f, 180f), new Color(couleur, couleur, couleur));
            spriteBatch.DrawString(Police, Texte[1], new Vector2(60f, 182f), couleurG);
            couleurG = Color.Gold;
            couleur = 255;
            if (selection != 3)
            {
                couleurG = couleurGSombre;
                couleur = 125;
            }
            spriteBatch.Draw(image4, new Vector2(20f, 210f), new Color(couleur, couleur, couleur));
            spriteBatch.DrawString(Police, Texte[2], new Vector2(60f, 212f), couleurG);
            couleurG = Color.Gold;
            couleur = 255;
            if (selection != 4)
            {
                couleurG = couleurGSombre;
                couleur = 125;
            }
            spriteBatch.Draw(image5, new Vector2(20f, 240f), new Color(couleur, couleur, couleur));
            spriteBatch.DrawString(Police, Texte[3], new Vector2(60f, 242f), couleurG);
            couleurG = Color.Gold;
            couleur = 255;
            if (selection != 5)
            {
                couleurG = couleurGSombre;
                couleur = 125;
            }
            spriteBatch.Draw(image6, new Vector2(170f, 150f), new Color(couleur, couleur, couleur));
            spriteBatch.DrawString(Police, Texte[4], new Vector2(210f, 152f), couleurG);
            couleurG = Color.Gold;
            couleur = 255;
            if (selection != 6)
            {
                couleurG = couleurGSombre;
                couleur = 125;
            }
            spriteBatch.Draw(image7, new Vector2(165f, 180f), new Color(couleur, couleur, couleur));
            spriteBatch.DrawString(Police, Texte[5], new Vector2(210f, 182f), couleurG);
            couleurG = Color.Gold;
            couleur = 255;
            if (selection != 7)
            {
                couleurG = couleurGSombre;
                couleur = 125;
            }
            spriteBatch.Draw(image8, new Vector2(170f, 210f), new Color(couleur, couleur, couleur));
            spriteBatch.DrawString(Police, Texte[6], new Vector2(210f, 212f), couleurG);
            couleurG = Color.Gold;
            couleur = 255;
            if (selection != 8)
            {
                couleurG = couleurGSombre;
                couleur = 125;
            }
            spriteBatch.Draw(image9, new Vector2(170f, 240f), new Color(couleur, couleur, couleur));
            spriteBatch.DrawString(Police, Texte[7], new Vector2(210f, 242f), couleurG);
        }
        /// <summary>
        /// Formats a tick count as hours'minutes"seconds, dividing by 60 for seconds and by 3600
        /// for minutes, with no zero padding. For 223380, the hours are 223380/3600 = 62, then
        /// 62/60 = 1; the minutes are 62 % 60 = 2; the seconds are 223380/60 = 3723, then % 60 = 3.
        /// The result is 1'2"3, and the hours field wraps after 59.
        /// </summary>
        private string AffTempsJeu(int nbr)
        {
            string str = "";
            int valeur = (nbr / 3600) / 60 % 60;
            str += valeur.ToString();
            str += "'";
            valeur = (nbr / 3600) % 60;
            str += valeur.ToString();
            str += "\"";
            valeur = (nbr / 60) % 60;
            str += valeur.ToString();
            return str;
        }
        /// <summary>
        /// Portraits are 80x80 cells, ten to a row. Id 23 is column 3, row 2, so its source starts
        /// at (240, 160).
        /// </summary>
        private void PortraitPerso(int x, int y, int id, SpriteBatch spriteBatch, Texture2D imagePortrait)
        {
            int colonne = id % 10;
            int ligne = id / 10;
            spriteBatch.Draw(imagePortrait, new Vector2(x, y), new Rectangle(80 * colonne, 80 * ligne, 80, 80), Color.White);
        }
        /// <summary>
        /// Draws six lines of text category 2 for entry Nombre + 1, 25 px apart from y 220. Type 28
        /// uses it, with Nombre holding the 0-based character id.
        /// </summary>
        private void BiblioPerso(SpriteBatch spriteBatch)
        {
            string ligne1 = dataTexte.LigneTexte(2, Nombre + 1, 1);
            string ligne2 = dataTexte.LigneTexte(2, Nombre + 1, 2);
            string ligne3 = dataTexte.LigneTexte(2, Nombre + 1, 3);
            string ligne4 = dataTexte.LigneTexte(2, Nombre + 1, 4);
            string ligne5 = dataTexte.LigneTexte(2, Nombre + 1, 5);
            string ligne6 = dataTexte.LigneTexte(2, Nombre + 1, 6);

            spriteBatch.DrawString(Police, ligne1, new Vector2(15f, 220f), Color.Gold);
            spriteBatch.DrawString(Police, ligne2, new Vector2(15f, 245f), Color.Gold);
            spriteBatch.DrawString(Police, ligne3, new Vector2(15f, 270f), Color.Gold);
            spriteBatch.DrawString(Police, ligne4, new Vector2(15f, 295f), Color.Gold);
            spriteBatch.DrawString(Police, ligne5, new Vector2(15f, 320f), Color.Gold);
            spriteBatch.DrawString(Police, ligne6, new Vector2(15f, 345f), Color.Gold);
        }
        /// <summary>
        /// Looks up a name in text category 3 by 0-based character id.
        /// </summary>
        private string NomPerso(int type)
        {
            string str = "indefini";
            str = dataTexte.LigneTexte(3, type, 0);
            return str;
        }
        /// <summary>
        /// Takes a 1-based world number and looks up text category 4 with that number minus one.
        /// </summary>
        private string NomMonde(int type)
        {
            string mondeName = "indefini";
            mondeName = dataTexte.LigneTexte(4, type - 1, 0);
            return mondeName;
        }
        /// <summary>
        /// Looks up the power name for a 0-based character id in text category 5.
        /// </summary>
        private string NomPouvoirPerso(int type)
        {
            string str = "indefini";
            str = dataTexte.LigneTexte(5, type, 0);
            return str;
        }
        /// <summary>
        /// Takes a 1-based world number. Principal.ListeAffiniteMonde maps it to an affinity id,
        /// whose name comes from text category 6.
        /// </summary>
        private string NomAffiniteMonde(int type)
        {
            string str = "Inconu";
            str = dataTexte.LigneTexte(6, Principal.ListeAffiniteMonde[type - 1], 0);
            return str;
        }
        /// <summary>
        /// Same lookup as NomAffiniteMonde, for a 1-based character number through
        /// Principal.ListeAffinitePerso.
        /// </summary>
        private string NomAffinitePerso(int type)
        {
            string str = "Inconu";
            str = dataTexte.LigneTexte(6, Principal.ListeAffinitePerso[type - 1], 0);
            return str;
        }
        /// <summary>
        /// Writes the name of the carousel's centred character, where type is the 1-based
        /// selection, and a grey hint line when that character is unlocked. A character counts as
        /// unlocked when type &lt; maxPerso + 2. Type 5 passes Information[0,1] + 1, so with
        /// Information[0,1] = 3, selections 1 to 5 count as unlocked, which is the same bound the
        /// Enter check uses.
        /// </summary>
        private void InfoPerso(int type, SpriteBatch spriteBatch, int maxPerso)
        {
            string nom = dataTexte.LigneTexte(0, 1, 0);
            string affinite = dataTexte.LigneTexte(0, 2, 0);
            string pouvoir = dataTexte.LigneTexte(0, 2, 0);
            string cout = dataTexte.LigneTexte(0, 2, 0);
            // A selection of -1 after a cancel is raised to 1, so the lookups below read index 0.
            if (type < 1)
                type = 1;
            // Locked characters keep the default text from line (0,1,0) as their name.
            if (type < maxPerso + 2)
            {
                nom = NomPerso(type - 1);
                affinite = NomAffinitePerso(type);
                pouvoir = NomPouvoirPerso(type - 1);
                cout = Principal.ListeCoutCristaux[type - 1].ToString();
            }
            spriteBatch.DrawString(Police, nom, new Vector2(135f, 235f), Color.Gold);
            // Locked characters end here, after the name.
            if (type >= maxPerso + 2)
                return;
            spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 33, 0), new Vector2(50f, 295f), Color.Gray);
        }
        /// <summary>
        /// Shows the class name from text category 11 and four stat bars from Perso.lClasse for the
        /// 0-based class id type. A negative id is raised to 0.
        /// </summary>
        private void InfoClasse(int type, SpriteBatch spriteBatch)
        {
            string nomClasse = dataTexte.LigneTexte(0, 1, 0);
            if (type < 0)
                type = 0;
            nomClasse = dataTexte.LigneTexte(11, type, 0);
            spriteBatch.DrawString(Police, nomClasse, new Vector2(110f, 185f), Color.Gold);
            spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 25, 0) + " : ", new Vector2(40f, 240f), Color.Gold);
            spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 26, 0) + " : ", new Vector2(40f, 265f), Color.Gold);
            spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 28, 0) + " : ", new Vector2(40f, 290f), Color.Gold);
            spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 27, 0) + " : ", new Vector2(40f, 315f), Color.Gold);
            // Each bar is a 132x8 strip of image4, chosen by 6 - stat/5 with integer division. A
            // stat of 30 picks strip 0 at y 0, 12 gives 6 - 2 = 4 at y 32, and 0 gives strip 6 at
            // y 48. Labels 25, 26, 28 and 27 pair with stat columns 3, 0, 1 and 2, the same label
            // order that type 23 uses for Information rows 15, 12, 13 and 14.
            spriteBatch.Draw(image4, new Vector2(95f, 250f), new Rectangle(0, 8 * (6 - Perso.lClasse[type, 3] / 5), 132, 8), Color.White);
            spriteBatch.Draw(image4, new Vector2(95f, 275f), new Rectangle(0, 8 * (6 - Perso.lClasse[type, 0] / 5), 132, 8), Color.White);
            spriteBatch.Draw(image4, new Vector2(95f, 300f), new Rectangle(0, 8 * (6 - Perso.lClasse[type, 1] / 5), 132, 8), Color.White);
            spriteBatch.Draw(image4, new Vector2(95f, 325f), new Rectangle(0, 8 * (6 - Perso.lClasse[type, 2] / 5), 132, 8), Color.White);
        }
        /// <summary>
        /// Shortens large scores. Each test overrides the previous one, so the largest matching
        /// unit wins. Above 100000000 the value is shown in thousands with K, above 100000000000 in
        /// millions with M, and above 100000000000000 in billions with G, all truncated. For
        /// example, 123456789 gives 123456K, and exactly 100000000 prints in full.
        /// </summary>
        private string AffScoreK1M(long score)
        {
            string str = score.ToString();
            long valeur = 0;
            if (score > 100000000L)
            {
                valeur = score / 1000L;
                str = valeur + "K";
            }
            if (score > 100000000000L)
            {
                valeur = score / 1000000L;
                str = valeur + "M";
            }
            if (score > 100000000000000L)
            {
                valeur = score / 1000000000L;
                str = valeur + "G";
            }
            return str;
        }
        /// <summary>
        /// Scores above 100000 are shown as whole thousands with a K, so 123456 gives 123K; smaller
        /// scores print in full.
        /// </summary>
        private string AffScore(long score)
        {
            string str = score.ToString();
            long valeur = 0;
            if (score > 100000L)
            {
                valeur = score / 1000L;
                str = valeur + "K";
            }
            else if (score > 100000000L)
            {
                valeur = score / 1000000L;
                str = valeur + "M";
            }
            else if (score > 100000000000L)
            {
                valeur = score / 1000000000L;
                str = valeur + "G";
            }
            return str;
        }
        /// <summary>
        /// Fetches credits line ligne from text category 7, with Version as its argument.
        /// </summary>
        private string LigneCredit(int ligne)
        {
            string str = "";
            str = dataTexte.LigneTexte(7, ligne, 0, Version);
            return str;
        }
        private void DrawCredit(SpriteBatch spriteBatch)
        {
            for (int index = 0; index < 40; ++index)
            {
                string ligne = LigneCredit(index);
                Vector2 taille = PoliceTitre.MeasureString(ligne);
                spriteBatch.DrawString(Police, ligne, new Vector2(140f - taille.X / 4f, 300 - Nombre + 30 * index), Color.Gold);
            }
        }
        /// <summary>
        /// Each call first advances any running slide. When the menu is idle, it then reads back
        /// and forward moves, Enter or A, and W or X. Escape or B is read next, and the cooldown is
        /// counted down last. Results go only into selection, selectionner, InfoSup and the slide
        /// state.
        /// </summary>
        public void ToucheMenu()
        {
            _keyboardState = Keyboard.GetState();
            Keys[] pressedKeys = _keyboardState.GetPressedKeys();
            // On volume screens 40 and 41 only horizontal input changes the value. Since && binds
            // tighter than ||, each vertical test below is gated by !ecranVolume on its own.
            bool ecranVolume = type == 40 || type == 41;

            // A started slide grows by 2 per call in its own direction. With AnimeMax 20, a
            // forward move starts at 2 and reaches 40 after 19 more calls. Anime then returns to 0
            // and Selection applies the step, so the sprite that slid into the centre becomes the
            // new centred item.
            if (AnimeMax != 0)
            {
                if (Anime > 0)
                    Anime += 2;
                if (Anime < 0)
                    Anime -= 2;
                if (Anime <= -AnimeMax * 2)
                {
                    Anime = 0;
                    Selection(-1);
                }
                if (Anime >= AnimeMax * 2)
                {
                    Anime = 0;
                    Selection(1);
                }
            }
            // Moves, Enter and the info key are accepted only while no slide runs. Escape below is
            // checked whether or not a slide is running.
            if (Anime == 0)
            {
                // Left arrow, D-pad left and stick X below -0.3, plus their vertical partners when
                // allowed, move back. Because this branch sets temps, the forward, Enter, info and
                // Escape tests in the same call see a non-zero cooldown and are skipped.
                if ((_keyboardState.IsKeyDown(Keys.Left) || _keyboardState.IsKeyDown(Keys.Up) && !ecranVolume || GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.X < -0.3 || GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.Y < -0.3 && !ecranVolume || GamePad.GetState(PlayerIndex.One).DPad.Left == ButtonState.Pressed || GamePad.GetState(PlayerIndex.One).DPad.Up == ButtonState.Pressed && !ecranVolume) && temps == 0)
                {
                    // Without a slide the step applies at once. Otherwise Anime = -2 starts the
                    // slide, and Selection(-1) runs when it completes.
                    if (AnimeMax == 0)
                        Selection(-1);
                    else
                        Anime = -2;
                    // The cooldown between steps is 25 calls, or 3 on the volume screens, so
                    // holding a direction sweeps quickly: 100 steps take about 300 calls.
                    if (type != 40 && type != 41)
                        temps = 25;
                    else
                        temps = 3;
                }
                // Forward move, built like the back move above: Anime = 2 on carousels, otherwise
                // Selection(1) at once.
                if ((_keyboardState.IsKeyDown(Keys.Right) || _keyboardState.IsKeyDown(Keys.Down) && !ecranVolume || GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.X > 0.3 || GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.Y > 0.3 && !ecranVolume || GamePad.GetState(PlayerIndex.One).DPad.Right == ButtonState.Pressed || GamePad.GetState(PlayerIndex.One).DPad.Down == ButtonState.Pressed && !ecranVolume) && temps == 0)
                {
                    if (AnimeMax == 0)
                        Selection(1);
                    else
                        Anime = 2;
                    if (type != 40 && type != 41)
                        temps = 25;
                    else
                        temps = 3;
                }
                // Enter or A confirms the current entry.
                if ((_keyboardState.IsKeyDown(Keys.Enter) || GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed) && temps == 0)
                {
                    selectionner = true;
                    // The confirmation is withdrawn on locked entries, with Information[0,1] as
                    // the base of the bound. With Information[0,1] = 3, character selections (type
                    // 5) and class selections (type 32) above 5 are refused, and world selections
                    // (type 11) above 4 are refused. These are the same entries on which DrawMenu
                    // paints the lock.
                    if (selection > Information[0, 1] + 2L && type == 5 || selection > Information[0, 1] + 1L && type == 11 || selection > Information[0, 1] + 2L && type == 32)
                        selectionner = false;
                }
                // On the character screens (5, 18, 19), W or the X button sets both flags. The
                // caller gets a selection event and can tell from InfoSup that it was the info
                // request rather than Enter.
                if ((_keyboardState.IsKeyDown(Keys.W) || GamePad.GetState(PlayerIndex.One).Buttons.X == ButtonState.Pressed) && temps == 0 && (type == 5 || type == 18 || type == 19))
                {
                    InfoSup = true;
                    selectionner = true;
                }
            }

            // Escape or B cancels with selection -1. It runs even during a slide, but still waits
            // for the cooldown.
            if ((_keyboardState.IsKeyDown(Keys.Escape) || GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed) && temps == 0)
            {
                selection = -1;
                selectionner = true;
            }
            // The cooldown is decremented at the end of every call, including the call that set
            // it. After a step sets 25, the next input is accepted 25 calls later, and the
            // starting 30 blocks the first 30 calls.
            if (temps == 0)
                return;
            --temps;
        }
        /// <summary>
        /// Adds a step i of +1 or -1 to selection, then brings selection back into this type's
        /// range: ordinary menus wrap around, and the volume screens clamp and apply the new value.
        /// </summary>
        private void Selection(int i)
        {
            int nbrChoix = 1;
            selection += i;

            // nbrChoix is the number of entries on each screen. Selection is 1-based from 1 to
            // nbrChoix, and types not listed keep nbrChoix = 1.
            switch (type)
            {
                case 1:
                    nbrChoix = 3;
                    break;
                case 2:
                    nbrChoix = 5;
                    break;
                case 3:
                    nbrChoix = 7;
                    break;
                case 4:
                    nbrChoix = 1;
                    break;
                case 5:
                    nbrChoix = Principal.NBRMAXPERSO;
                    break;
                case 6:
                case 7:
                    nbrChoix = 6;
                    break;
                case 8:
                    nbrChoix = 8;
                    break;
                case 9:
                    nbrChoix = 1;
                    break;
                case 10:
                    nbrChoix = 3;
                    break;
                case 11:
                    nbrChoix = Principal.MONDEMAX;
                    break;
                case 12:
                    nbrChoix = 2;
                    break;
                case 13:
                    nbrChoix = 8;
                    break;
                case 14:
                    nbrChoix = 6;
                    break;
                case 15:
                    nbrChoix = 1;
                    break;
                case 16:
                    nbrChoix = 2;
                    break;
                case 17:
                    nbrChoix = 1;
                    break;
                case 18:
                case 19:
                    nbrChoix = Principal.NBRMAXPERSO;
                    break;
                case 20:
                    nbrChoix = 1;
                    break;
                case 21:
                    nbrChoix = Principal.NBRMAXSUCCES;
                    break;
                case 22:
                    nbrChoix = 3;
                    break;
                case 23:
                case 24:
                    nbrChoix = 1;
                    break;
                case 25:
                    nbrChoix = 3;
                    break;
                case 26:
                    nbrChoix = 4;
                    break;
                case 27:
                case 28:
                    nbrChoix = 1;
                    break;
                case 29:
                    nbrChoix = 8;
                    break;
                case 30:
                    nbrChoix = 3;
                    break;
                case 31:
                    nbrChoix = 2;
                    break;
                case 32:
                    nbrChoix = Principal.MAXCLASSES;
                    break;
                case 33:
                    nbrChoix = 9;
                    break;
                case 34:
                    nbrChoix = 3;
                    break;
                case 35:
                    nbrChoix = 5;
                    break;
                case 36:
                    nbrChoix = 3;
                    break;
                case 37:
                    nbrChoix = 5;
                    break;
                case 38:
                    nbrChoix = 1;
                    break;
                case 39:
                    nbrChoix = 2;
                    break;
                case 40:
                case 41:
                    nbrChoix = 101;
                    break;
                case 99:
                    nbrChoix = Police.Characters.Count - 1;
                    break;
            }
            // Ordinary menus wrap around: stepping below 1 jumps to nbrChoix, and stepping past
            // nbrChoix returns to 1.
            if (type != 40 && type != 41)
            {
                if (selection == 0)
                    selection = nbrChoix;
                if (selection <= nbrChoix)
                    return;
                selection = 1;
            }
            else
            {
                // The step has already been added on the volume screens. Once selectionner is set,
                // the new value is neither clamped nor applied.
                if (selectionner)
                    return;
                // Clamped rather than wrapped: 1 stands for 0% and 101 for 100%.
                if (selection < 1)
                    selection = 1;
                if (selection > nbrChoix)
                    selection = nbrChoix;
                if (type == 40)
                {
                    // MediaPlayer.Volume takes a value from 0 to 1, so selection 51 sets 0.5.
                    MediaPlayer.Volume = (selection - 1f) / 100f;
                }
                else
                {
                    // A new instance carries the new volume on each step. The preview plays on
                    // every fifth value: selection 5 at volume 0.04, selection 10 at 0.09.
                    EffetSonore = muzeffect.CreateInstance();
                    EffetSonore.Volume = (selection - 1f) / 100f;
                    if (selection % 5 == 0)
                        EffetSonore.Play();
                }
            }
        }
        /// <summary>
        /// Draws the screen for type from the state left by ToucheMenu and the data given by the
        /// caller, then the title. It only issues SpriteBatch draw calls, so the caller must
        /// already have begun the batch.
        /// </summary>
        public void DrawMenu(SpriteBatch spriteBatch)
        {
            int couleur = 255;
            Color couleurG = Color.Gold;
            int idPerso = 0;
            int idClasse = 0;
            int imageMarche;
            // Advanced once per call. Walk cycles and bonus flashes are derived from it.
            Animation = (Animation + 1) % 600;
            switch (type)
            {
                // A plain list: each entry is tinted full white when it is the selection and grey
                // 125 otherwise, with couleur reset to 255 before each test. Most list screens
                // below follow the same pattern.
                case 1:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    if (selection != 1)
                        couleur = 125;
                    spriteBatch.Draw(image2, new Vector2(100f, 160f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 2)
                        couleur = 125;
                    spriteBatch.Draw(image3, new Vector2(100f, 190f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 3)
                        couleur = 125;
                    spriteBatch.Draw(image4, new Vector2(100f, 220f), new Color(couleur, couleur, couleur));
                    break;
                case 2:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    if (selection != 1)
                        couleur = 125;
                    spriteBatch.Draw(image2, new Vector2(100f, 100f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 2)
                        couleur = 125;
                    spriteBatch.Draw(image3, new Vector2(100f, 130f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 3)
                        couleur = 125;
                    spriteBatch.Draw(image4, new Vector2(100f, 160f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 4)
                        couleur = 125;
                    spriteBatch.Draw(image5, new Vector2(100f, 190f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 5)
                        couleur = 125;
                    spriteBatch.Draw(image6, new Vector2(100f, 220f), new Color(couleur, couleur, couleur));
                    break;
                case 3:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    if (selection != 1)
                        couleur = 125;
                    spriteBatch.Draw(image2, new Vector2(100f, 130f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 2)
                        couleur = 125;
                    spriteBatch.Draw(image3, new Vector2(100f, 160f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 3)
                        couleur = 125;
                    spriteBatch.Draw(image4, new Vector2(100f, 190f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 4)
                        couleur = 125;
                    spriteBatch.Draw(image5, new Vector2(100f, 220f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 5)
                        couleur = 125;
                    spriteBatch.Draw(image6, new Vector2(100f, 250f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 6)
                        couleur = 125;
                    spriteBatch.Draw(image7, new Vector2(100f, 280f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 7)
                        couleur = 125;
                    spriteBatch.Draw(image8, new Vector2(100f, 310f), new Color(couleur, couleur, couleur));
                    break;
                case 4:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    spriteBatch.Draw(image2, new Vector2(20f, 140f), Color.White);
                    // Six score slots in two columns of three. Each slot shows its name above the
                    // score (only when the name is not null), the score shortened by AffScoreK1M,
                    // and the play time in grey below.
                    spriteBatch.DrawString(Police, AffTempsJeu(BestScore.TempsDeJeu[0]), new Vector2(60f, 162f), Color.Gray);
                    if (BestScore.BestName[0] != null)
                        spriteBatch.DrawString(Police, BestScore.BestName[0], new Vector2(60f, 122f), Color.Goldenrod);
                    spriteBatch.DrawString(Police, AffScoreK1M(BestScore.BestScore[0]), new Vector2(60f, 142f), Color.Gold);
                    spriteBatch.Draw(image3, new Vector2(20f, 210f), Color.White);
                    spriteBatch.DrawString(Police, AffTempsJeu(BestScore.TempsDeJeu[1]), new Vector2(60f, 232f), Color.Gray);
                    if (BestScore.BestName[1] != null)
                        spriteBatch.DrawString(Police, BestScore.BestName[1], new Vector2(60f, 192f), Color.Goldenrod);
                    spriteBatch.DrawString(Police, AffScoreK1M(BestScore.BestScore[1]), new Vector2(60f, 212f), Color.Gold);
                    spriteBatch.Draw(image4, new Vector2(20f, 280f), Color.White);
                    spriteBatch.DrawString(Police, AffTempsJeu(BestScore.TempsDeJeu[2]), new Vector2(60f, 302f), Color.Gray);
                    if (BestScore.BestName[2] != null)
                        spriteBatch.DrawString(Police, BestScore.BestName[2], new Vector2(60f, 262f), Color.Goldenrod);
                    spriteBatch.DrawString(Police, AffScoreK1M(BestScore.BestScore[2]), new Vector2(60f, 282f), Color.Gold);
                    spriteBatch.Draw(image5, new Vector2(170f, 140f), Color.White);
                    spriteBatch.DrawString(Police, AffTempsJeu(BestScore.TempsDeJeu[3]), new Vector2(210f, 162f), Color.Gray);
                    if (BestScore.BestName[3] != null)
                        spriteBatch.DrawString(Police, BestScore.BestName[3], new Vector2(210f, 122f), Color.Goldenrod);
                    spriteBatch.DrawString(Police, AffScoreK1M(BestScore.BestScore[3]), new Vector2(210f, 142f), Color.Gold);
                    spriteBatch.Draw(image6, new Vector2(170f, 210f), Color.White);
                    spriteBatch.DrawString(Police, AffTempsJeu(BestScore.TempsDeJeu[4]), new Vector2(210f, 232f), Color.Gray);
                    if (BestScore.BestName[4] != null)
                        spriteBatch.DrawString(Police, BestScore.BestName[4], new Vector2(210f, 192f), Color.Goldenrod);
                    spriteBatch.DrawString(Police, AffScoreK1M(BestScore.BestScore[4]), new Vector2(210f, 212f), Color.Gold);
                    spriteBatch.Draw(image7, new Vector2(170f, 280f), Color.White);
                    spriteBatch.DrawString(Police, AffTempsJeu(BestScore.TempsDeJeu[5]), new Vector2(210f, 302f), Color.Gray);
                    if (BestScore.BestName[5] != null)
                        spriteBatch.DrawString(Police, BestScore.BestName[5], new Vector2(210f, 262f), Color.Goldenrod);
                    spriteBatch.DrawString(Police, AffScoreK1M(BestScore.BestScore[5]), new Vector2(210f, 282f), Color.Gold);
                    break;
                case 5:
                    // Walk frame: each step of (Animation / 6) % 8 lasts 6 calls, and the eight
                    // steps map to frame columns 1, 1, 2, 2, 1, 1, 0, 0. The sprite therefore
                    // cycles 1-2-1-0 every 48 calls. Types 15 and 16 divide by 4 instead, for a
                    // 32-call cycle.
                    switch ((Animation / 6) % 8)
                    {
                        case 0:
                        case 1:
                            imageMarche = 1;
                            break;
                        case 2:
                        case 3:
                            imageMarche = 2;
                            break;
                        case 4:
                        case 5:
                            imageMarche = 1;
                            break;
                        case 6:
                        case 7:
                            imageMarche = 0;
                            break;
                        default:
                            imageMarche = 0;
                            break;
                    }
                    // Sheet layout: each character id has a 96 px block of three 32 px frames,
                    // with ten ids per 128 px row. Id 13 therefore starts at (3*96, 128) = (288,
                    // 128).
                    idPerso = selection - 1;
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    // The centred item (id selection - 1) counts as locked when its id exceeds
                    // Information[0,1] + 1. A locked item uses the fixed middle frame at x offset
                    // 32, 5 px lower than the walking sprite, and gets the lock overlay.
                    if (idPerso > Information[0, 1] + 1)
                    {
                        spriteBatch.Draw(image2, new Vector2(140 - Anime, 192f), new Rectangle(32 + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), new Color(couleur, couleur, couleur));
                        spriteBatch.Draw(image3, new Vector2(140 - Anime, 192f), Color.White);
                    }
                    else
                        spriteBatch.Draw(image2, new Vector2(140 - Anime, 187f), new Rectangle(32 * imageMarche + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), new Color(couleur, couleur, couleur));
                    spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 4, 0) + joueur.ToString(), new Vector2(125f, 150f), Color.Gold);
                    couleur = 125;
                    // Neighbours are placed 40 px apart. Ids selection-2 down to selection-5 go to
                    // the left (x 100, 60, 20, -20), and ids selection up to selection+3 go to the
                    // right (x 180 to 300). All are wrapped by NBRMAXPERSO and dimmed to 125. With
                    // 20 characters and selection 1, the left ones are ids 19, 18, 17 and 16.
                    idPerso = selection - 2;
                    if (idPerso < 0)
                        idPerso += Principal.NBRMAXPERSO;
                    spriteBatch.Draw(image2, new Vector2(100 - Anime, 192f), new Rectangle(32 + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), new Color(couleur, couleur, couleur));
                    if (idPerso > Information[0, 1] + 1)
                        spriteBatch.Draw(image3, new Vector2(100 - Anime, 192f), new Color(couleur, couleur, couleur));
                    idPerso = selection - 3;
                    if (idPerso < 0)
                        idPerso += Principal.NBRMAXPERSO;
                    spriteBatch.Draw(image2, new Vector2(60 - Anime, 192f), new Rectangle(32 + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), new Color(couleur, couleur, couleur));
                    if (idPerso > Information[0, 1] + 1)
                        spriteBatch.Draw(image3, new Vector2(60 - Anime, 192f), new Color(couleur, couleur, couleur));
                    idPerso = selection - 4;
                    if (idPerso < 0)
                        idPerso += Principal.NBRMAXPERSO;
                    spriteBatch.Draw(image2, new Vector2(20 - Anime, 192f), new Rectangle(32 + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), new Color(couleur, couleur, couleur));
                    if (idPerso > Information[0, 1] + 1)
                        spriteBatch.Draw(image3, new Vector2(20 - Anime, 192f), new Color(couleur, couleur, couleur));
                    idPerso = selection;
                    if (idPerso >= Principal.NBRMAXPERSO)
                        idPerso -= Principal.NBRMAXPERSO;
                    spriteBatch.Draw(image2, new Vector2(180 - Anime, 192f), new Rectangle(32 + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), new Color(couleur, couleur, couleur));
                    if (idPerso > Information[0, 1] + 1)
                        spriteBatch.Draw(image3, new Vector2(180 - Anime, 192f), new Color(couleur, couleur, couleur));
                    idPerso = selection + 1;
                    if (idPerso >= Principal.NBRMAXPERSO)
                        idPerso -= Principal.NBRMAXPERSO;
                    spriteBatch.Draw(image2, new Vector2(220 - Anime, 192f), new Rectangle(32 + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), new Color(couleur, couleur, couleur));
                    if (idPerso > Information[0, 1] + 1)
                        spriteBatch.Draw(image3, new Vector2(220 - Anime, 192f), new Color(couleur, couleur, couleur));
                    idPerso = selection + 2;
                    if (idPerso >= Principal.NBRMAXPERSO)
                        idPerso -= Principal.NBRMAXPERSO;
                    spriteBatch.Draw(image2, new Vector2(260 - Anime, 192f), new Rectangle(32 + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), new Color(couleur, couleur, couleur));
                    if (idPerso > Information[0, 1] + 1)
                        spriteBatch.Draw(image3, new Vector2(260 - Anime, 192f), new Color(couleur, couleur, couleur));
                    idPerso = selection - 5;
                    if (idPerso < 0)
                        idPerso += Principal.NBRMAXPERSO;
                    spriteBatch.Draw(image2, new Vector2(-20 - Anime, 192f), new Rectangle(32 + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), new Color(couleur, couleur, couleur));
                    if (idPerso > Information[0, 1] + 1)
                        spriteBatch.Draw(image3, new Vector2(-20 - Anime, 192f), new Color(couleur, couleur, couleur));
                    idPerso = selection + 3;
                    if (idPerso >= Principal.NBRMAXPERSO)
                        idPerso -= Principal.NBRMAXPERSO;
                    spriteBatch.Draw(image2, new Vector2(300 - Anime, 192f), new Rectangle(32 + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), new Color(couleur, couleur, couleur));
                    if (idPerso > Information[0, 1] + 1)
                        spriteBatch.Draw(image3, new Vector2(300 - Anime, 192f), new Color(couleur, couleur, couleur));
                    // maxPerso is Information[0,1] + 1, which gives the same unlock bound as the
                    // lock overlays.
                    InfoPerso(selection, spriteBatch, (int)Information[0, 1] + 1);
                    break;
                case 6:
                case 7:
                    switch ((Animation / 6) % 8)
                    {
                        case 0:
                        case 1:
                            imageMarche = 1;
                            break;
                        case 2:
                        case 3:
                            imageMarche = 2;
                            break;
                        case 4:
                        case 5:
                            imageMarche = 1;
                            break;
                        case 6:
                        case 7:
                            imageMarche = 0;
                            break;
                        default:
                            imageMarche = 0;
                            break;
                    }
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    if (selection != 1)
                        couleur = 125;
                    spriteBatch.Draw(image2, new Vector2(20f, 120f), new Color(couleur, couleur, couleur));
                    // Each slot's label from Texte stays gold whether the slot is selected or not;
                    // only the icon is dimmed.
                    spriteBatch.DrawString(Police, Texte[0], new Vector2(60f, 122f), Color.Gold);
                    couleur = 255;
                    if (selection != 2)
                        couleur = 125;
                    spriteBatch.Draw(image3, new Vector2(20f, 150f), new Color(couleur, couleur, couleur));
                    spriteBatch.DrawString(Police, Texte[1], new Vector2(60f, 152f), Color.Gold);
                    couleur = 255;
                    if (selection != 3)
                        couleur = 125;
                    spriteBatch.Draw(image4, new Vector2(20f, 180f), new Color(couleur, couleur, couleur));
                    spriteBatch.DrawString(Police, Texte[2], new Vector2(60f, 182f), Color.Gold);
                    couleur = 255;
                    if (selection != 4)
                        couleur = 125;
                    spriteBatch.Draw(image5, new Vector2(20f, 210f), new Color(couleur, couleur, couleur));
                    spriteBatch.DrawString(Police, Texte[3], new Vector2(60f, 212f), Color.Gold);
                    couleur = 255;
                    if (selection != 5)
                        couleur = 125;
                    spriteBatch.Draw(image6, new Vector2(20f, 240f), new Color(couleur, couleur, couleur));
                    spriteBatch.DrawString(Police, Texte[4], new Vector2(60f, 242f), Color.Gold);
                    couleur = 255;
                    if (selection != 6)
                        couleur = 125;
                    spriteBatch.Draw(image7, new Vector2(20f, 270f), new Color(couleur, couleur, couleur));
                    spriteBatch.DrawString(Police, Texte[5], new Vector2(60f, 272f), Color.Gold);
                    // Details are shown only when the selected slot's label differs from text line
                    // (0,5,0). The slot's column is selection - 1, so selection has to be between
                    // 1 and 6 at this point.
                    if (Texte[selection - 1] != dataTexte.LigneTexte(0, 5, 0))
                    {
                        // Rows of the slot's column: 0 world and 1 level, stored from 0 and shown
                        // plus one; 3 score; 6 selects text 9, 10 or 11; 7 play time for
                        // AffTempsJeu; 4 first character id; 2 equal to 2 adds the character in
                        // row 5; 8 selects text 13, 14 or, for any other value, 15.
                        int mondePartie = (int)Information[0, selection - 1] + 1;
                        int niveauPartie = (int)Information[1, selection - 1] + 1;
                        spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 6, 0) + ": " + mondePartie.ToString(), new Vector2(200f, 160f), Color.Gold);
                        spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 7, 0) + ": " + niveauPartie.ToString(), new Vector2(200f, 185f), Color.Gold);
                        spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 8, 0) + ": ", new Vector2(200f, 210f), Color.Gold);
                        spriteBatch.DrawString(Police, AffScoreK1M(Information[3, selection - 1]), new Vector2(200f, 230f), Color.Gold);
                        if (Information[6, selection - 1] == 0L)
                            spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 9, 0), new Vector2(195f, 255f), Color.Gold);
                        else if (Information[6, selection - 1] == 1L)
                            spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 10, 0), new Vector2(200f, 255f), Color.Gold);
                        else if (Information[6, selection - 1] == 2L)
                            spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 11, 0), new Vector2(200f, 255f), Color.Gold);
                        spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 12, 0) + ":", new Vector2(200f, 280f), Color.Gold);
                        spriteBatch.DrawString(Police, AffTempsJeu((int)Information[7, selection - 1]), new Vector2(200f, 300f), Color.Gold);
                        idPerso = (int)Information[4, selection - 1];
                        // The first character walks at x 210. A second one is drawn at x 270 only
                        // when row 2 holds 2.
                        spriteBatch.Draw(image8, new Vector2(210f, 130f), new Rectangle(32 * imageMarche + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), Color.White);
                        if (Information[2, selection - 1] == 2L)
                        {
                            idPerso = (int)Information[5, selection - 1];
                            spriteBatch.Draw(image8, new Vector2(270f, 130f), new Rectangle(32 * imageMarche + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), Color.White);
                        }
                        if (Information[8, selection - 1] == 1L)
                            spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 13, 0), new Vector2(200f, 325f), Color.Gold);
                        else if (Information[8, selection - 1] == 2L)
                            spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 14, 0), new Vector2(200f, 325f), Color.Gold);
                        else
                            spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 15, 0), new Vector2(200f, 325f), Color.Gold);
                    }
                    break;
                case 8:
                    AffTouches(couleurG, couleur, spriteBatch);
                    break;
                case 9:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    spriteBatch.DrawString(Police, Texte[0], new Vector2(100f, 180f), Color.Gold);
                    break;
                case 10:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    if (selection != 1)
                        couleur = 125;
                    spriteBatch.Draw(image2, new Vector2(100f, 190f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 2)
                        couleur = 125;
                    spriteBatch.Draw(image3, new Vector2(100f, 220f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 3)
                        couleur = 125;
                    spriteBatch.Draw(image4, new Vector2(100f, 250f), new Color(couleur, couleur, couleur));
                    break;
                case 11:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    // World preview made of four 32 px tiles from the Sol sheet, taken from row
                    // selection - 1 at x 256, 288, 0 and 160, and placed in a 2x2 block at (128,
                    // 160).
                    spriteBatch.Draw(image4, new Vector2(128f, 160f), new Rectangle(256, (selection - 1) * 32, 32, 32), Color.White);
                    spriteBatch.Draw(image4, new Vector2(160f, 160f), new Rectangle(288, (selection - 1) * 32, 32, 32), Color.White);
                    spriteBatch.Draw(image4, new Vector2(128f, 192f), new Rectangle(0, (selection - 1) * 32, 32, 32), Color.White);
                    spriteBatch.Draw(image4, new Vector2(160f, 192f), new Rectangle(160, (selection - 1) * 32, 32, 32), Color.White);
                    spriteBatch.Draw(image2, new Vector2(80f, 176f), Color.White);
                    spriteBatch.Draw(image3, new Vector2(208f, 176f), Color.White);
                    // The lock is shown for worlds past Information[0,1] + 1, the same bound at
                    // which Enter is refused.
                    if (selection > Information[0, 1] + 1)
                        spriteBatch.Draw(image5, new Vector2(144f, 176f), Color.White);
                    Vector2 taille = PoliceTitre.MeasureString(selection + "/" + Principal.MONDEMAX);
                    spriteBatch.DrawString(Police, selection + "/" + Principal.MONDEMAX, new Vector2(175f - taille.X / 2f, 225f), Color.Gold);
                    break;
                case 12:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    if (selection != 1)
                        couleur = 125;
                    spriteBatch.Draw(image2, new Vector2(100f, 190f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 2)
                        couleur = 125;
                    spriteBatch.Draw(image3, new Vector2(100f, 220f), new Color(couleur, couleur, couleur));
                    break;
                case 13:
                    AffTouches(couleurG, couleur, spriteBatch);
                    break;
                case 14:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    if (selection != 1)
                        couleur = 125;
                    spriteBatch.Draw(image2, new Vector2(100f, 120f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 2)
                        couleur = 125;
                    spriteBatch.Draw(image3, new Vector2(100f, 150f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 3)
                        couleur = 125;
                    spriteBatch.Draw(image4, new Vector2(100f, 180f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 4)
                        couleur = 125;
                    spriteBatch.Draw(image5, new Vector2(100f, 210f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 5)
                        couleur = 125;
                    spriteBatch.Draw(image6, new Vector2(100f, 240f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 6)
                        couleur = 125;
                    spriteBatch.Draw(image7, new Vector2(100f, 270f), new Color(couleur, couleur, couleur));
                    break;
                case 15:
                    switch ((Animation / 4) % 8)
                    {
                        case 0:
                        case 1:
                            imageMarche = 1;
                            break;
                        case 2:
                        case 3:
                            imageMarche = 2;
                            break;
                        case 4:
                        case 5:
                            imageMarche = 1;
                            break;
                        case 6:
                        case 7:
                            imageMarche = 0;
                            break;
                        default:
                            imageMarche = 0;
                            break;
                    }
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    // Information[0,0] is the first character id. Information[1,0] is a second id,
                    // or -1 for none; with -1, the single sprite is centred at x 148.
                    idPerso = (int)Information[0, 0];
                    if (Information[1, 0] != -1L)
                    {
                        spriteBatch.Draw(image2, new Vector2(116f, 200f), new Rectangle(32 * imageMarche + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), Color.White);
                        idPerso = (int)Information[1, 0];
                        spriteBatch.Draw(image2, new Vector2(170f, 200f), new Rectangle(32 * imageMarche + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), Color.White);
                    }
                    else
                        spriteBatch.Draw(image2, new Vector2(148f, 200f), new Rectangle(32 * imageMarche + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), Color.White);
                    spriteBatch.Draw(image3, new Vector2(120f, 250f), Color.White);
                    break;
                case 16:
                    switch ((Animation / 4) % 8)
                    {
                        case 0:
                        case 1:
                            imageMarche = 1;
                            break;
                        case 2:
                        case 3:
                            imageMarche = 2;
                            break;
                        case 4:
                        case 5:
                            imageMarche = 1;
                            break;
                        case 6:
                        case 7:
                            imageMarche = 0;
                            break;
                        default:
                            imageMarche = 0;
                            break;
                    }
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    // Only when Information[0,0] is non-zero and below 99 are the next character
                    // and the world preview shown. Entries 1 and 2 are the image3 and image5
                    // buttons below them.
                    if (Information[0, 0] != 0L)
                    {
                        if (Information[0, 0] < 99L)
                        {
                            spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 16, 0), new Vector2(72f, 220f), Color.Gold);
                            idPerso = (int)Information[0, 0] + 1;
                            // The next character is id Information[0,0] + 1.
                            spriteBatch.Draw(image2, new Vector2(210f, 220f), new Rectangle(32 * imageMarche + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), Color.White);
                        }
                        if (Information[0, 0] < 99L)
                        {
                            spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 17, 0), new Vector2(50f, 275f), Color.Gold);
                            // The tiles use row Nombre - 1, which equals Information[0,0] because
                            // Chargement set Nombre to Information[0,0] + 1.
                            spriteBatch.Draw(image4, new Vector2(200f, 265f), new Rectangle(256, (Nombre - 1) * 32, 32, 32), Color.White);
                            spriteBatch.Draw(image4, new Vector2(232f, 265f), new Rectangle(288, (Nombre - 1) * 32, 32, 32), Color.White);
                            spriteBatch.Draw(image4, new Vector2(200f, 297f), new Rectangle(0, (Nombre - 1) * 32, 32, 32), Color.White);
                            spriteBatch.Draw(image4, new Vector2(232f, 297f), new Rectangle(160, (Nombre - 1) * 32, 32, 32), Color.White);
                        }
                    }
                    if (selection != 1)
                        couleur = 125;
                    spriteBatch.Draw(image3, new Vector2(100f, 140f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 2)
                        couleur = 125;
                    spriteBatch.Draw(image5, new Vector2(100f, 170f), new Color(couleur, couleur, couleur));
                    break;
                case 17:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    break;
                case 18:
                case 19:
                    switch ((Animation / 6) % 8)
                    {
                        case 0:
                        case 1:
                            imageMarche = 1;
                            break;
                        case 2:
                        case 3:
                            imageMarche = 2;
                            break;
                        case 4:
                        case 5:
                            imageMarche = 1;
                            break;
                        case 6:
                        case 7:
                            imageMarche = 0;
                            break;
                        default:
                            imageMarche = 0;
                            break;
                    }
                    idPerso = selection - 1;
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    // Same carousel as type 5, but the unlock bound is Nombre + 1 instead of
                    // Information[0,1] + 1. Chargement does not assign Nombre for types 18 and 19,
                    // so the bound uses whatever value the public field holds.
                    if (idPerso > Nombre + 1)
                    {
                        spriteBatch.Draw(image2, new Vector2(140 - Anime, 202f), new Rectangle(32 + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), new Color(couleur, couleur, couleur));
                        spriteBatch.Draw(image3, new Vector2(140 - Anime, 202f), Color.White);
                    }
                    else
                        spriteBatch.Draw(image2, new Vector2(140 - Anime, 197f), new Rectangle(32 * imageMarche + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), new Color(couleur, couleur, couleur));
                    // Type 18 labels player 1 and type 19 player 2.
                    spriteBatch.DrawString(Police, type != 18 ? dataTexte.LigneTexte(0, 4, 0) + "2" : dataTexte.LigneTexte(0, 4, 0) + "1", new Vector2(125f, 130f), Color.Gold);
                    spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 18, 0), new Vector2(100f, 150f), Color.Gold);
                    couleur = 125;
                    idPerso = selection - 2;
                    if (idPerso < 0)
                        idPerso += Principal.NBRMAXPERSO;
                    spriteBatch.Draw(image2, new Vector2(100 - Anime, 202f), new Rectangle(32 + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), new Color(couleur, couleur, couleur));
                    if (idPerso > Nombre + 1)
                        spriteBatch.Draw(image3, new Vector2(100 - Anime, 202f), new Color(couleur, couleur, couleur));
                    idPerso = selection - 3;
                    if (idPerso < 0)
                        idPerso += Principal.NBRMAXPERSO;
                    spriteBatch.Draw(image2, new Vector2(60 - Anime, 202f), new Rectangle(32 + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), new Color(couleur, couleur, couleur));
                    if (idPerso > Nombre + 1)
                        spriteBatch.Draw(image3, new Vector2(60 - Anime, 202f), new Color(couleur, couleur, couleur));
                    idPerso = selection - 4;
                    if (idPerso < 0)
                        idPerso += Principal.NBRMAXPERSO;
                    spriteBatch.Draw(image2, new Vector2(20 - Anime, 202f), new Rectangle(32 + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), new Color(couleur, couleur, couleur));
                    if (idPerso > Nombre + 1)
                        spriteBatch.Draw(image3, new Vector2(20 - Anime, 202f), new Color(couleur, couleur, couleur));
                    idPerso = selection;
                    if (idPerso >= Principal.NBRMAXPERSO)
                        idPerso -= Principal.NBRMAXPERSO;
                    spriteBatch.Draw(image2, new Vector2(180 - Anime, 202f), new Rectangle(32 + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), new Color(couleur, couleur, couleur));
                    if (idPerso > Nombre + 1)
                        spriteBatch.Draw(image3, new Vector2(180 - Anime, 202f), new Color(couleur, couleur, couleur));
                    idPerso = selection + 1;
                    if (idPerso >= Principal.NBRMAXPERSO)
                        idPerso -= Principal.NBRMAXPERSO;
                    spriteBatch.Draw(image2, new Vector2(220 - Anime, 202f), new Rectangle(32 + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), new Color(couleur, couleur, couleur));
                    if (idPerso > Nombre + 1)
                        spriteBatch.Draw(image3, new Vector2(220 - Anime, 202f), new Color(couleur, couleur, couleur));
                    idPerso = selection + 2;
                    if (idPerso >= Principal.NBRMAXPERSO)
                        idPerso -= Principal.NBRMAXPERSO;
                    spriteBatch.Draw(image2, new Vector2(260 - Anime, 202f), new Rectangle(32 + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), new Color(couleur, couleur, couleur));
                    if (idPerso > Nombre + 1)
                        spriteBatch.Draw(image3, new Vector2(260 - Anime, 202f), new Color(couleur, couleur, couleur));
                    idPerso = selection - 5;
                    if (idPerso < 0)
                        idPerso += Principal.NBRMAXPERSO;
                    spriteBatch.Draw(image2, new Vector2(-20 - Anime, 202f), new Rectangle(32 + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), new Color(couleur, couleur, couleur));
                    if (idPerso > Nombre + 1)
                        spriteBatch.Draw(image3, new Vector2(-20 - Anime, 202f), new Color(couleur, couleur, couleur));
                    idPerso = selection + 3;
                    if (idPerso >= Principal.NBRMAXPERSO)
                        idPerso -= Principal.NBRMAXPERSO;
                    spriteBatch.Draw(image2, new Vector2(300 - Anime, 202f), new Rectangle(32 + idPerso % 10 * 96, idPerso / 10 * 128, 32, 32), new Color(couleur, couleur, couleur));
                    if (idPerso > Nombre + 1)
                        spriteBatch.Draw(image3, new Vector2(300 - Anime, 202f), new Color(couleur, couleur, couleur));
                    InfoPerso(selection, spriteBatch, Nombre + 1);
                    break;
                case 20:
                    // The credits scroll one pixel per draw, starting from the Nombre of 0 set by
                    // Chargement.
                    Nombre += 1;
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    DrawCredit(spriteBatch);
                    // From Nombre 1351 on, every draw reports completion through selectionner.
                    if (Nombre <= 1350)
                        break;
                    selectionner = true;
                    break;
                case 21:
                    // Rows are 50 px apart. Above the centre are ids selection-5 to selection-2,
                    // and below it ids selection to selection+3. Each row is skipped when its id
                    // falls outside 0 to NBRMAXSUCCES - 1, so unlike the character carousel these
                    // neighbour ids do not wrap.
                    if ((selection - 5) >= 0)
                        DrawSucces(-40, selection - 5, spriteBatch);
                    if ((selection - 4) >= 0)
                        DrawSucces(10, selection - 4, spriteBatch);
                    if ((selection - 3) >= 0)
                        DrawSucces(60, selection - 3, spriteBatch);
                    if ((selection - 2) >= 0)
                        DrawSucces(110, selection - 2, spriteBatch);
                    if (selection + 0 < Principal.NBRMAXSUCCES)
                        DrawSucces(210, selection + 0, spriteBatch);
                    if (selection + 1 < Principal.NBRMAXSUCCES)
                        DrawSucces(260, selection + 1, spriteBatch);
                    if (selection + 2 < Principal.NBRMAXSUCCES)
                        DrawSucces(310, selection + 2, spriteBatch);
                    if (selection + 3 < Principal.NBRMAXSUCCES)
                        DrawSucces(360, selection + 3, spriteBatch);
                    // The frame is painted over the neighbours. The selected row (id selection -
                    // 1) at y 160 and its condition text are then painted over the frame.
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    DrawSucces(160, selection - 1, spriteBatch);
                    spriteBatch.DrawString(Police, DrawSucCondition(selection - 1), new Vector2(50f, 315f), Color.DarkGray);
                    break;
                case 22:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    if (selection != 1)
                        couleur = 125;
                    spriteBatch.Draw(image2, new Vector2(100f, 160f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 2)
                        couleur = 125;
                    spriteBatch.Draw(image3, new Vector2(100f, 190f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 3)
                        couleur = 125;
                    spriteBatch.Draw(image4, new Vector2(100f, 220f), new Color(couleur, couleur, couleur));
                    break;
                case 23:
                case 24:
                    switch ((Animation / 6) % 8)
                    {
                        case 0:
                        case 1:
                            imageMarche = 1;
                            break;
                        case 2:
                        case 3:
                            imageMarche = 2;
                            break;
                        case 4:
                        case 5:
                            imageMarche = 1;
                            break;
                        case 6:
                        case 7:
                            imageMarche = 0;
                            break;
                        default:
                            imageMarche = 0;
                            break;
                    }
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    // Column 0 holds one character record. Row 0 is the id, drawn with the walking
                    // frame and the sheet layout of type 5.
                    spriteBatch.Draw(image2, new Vector2(10f, 120f), new Rectangle((int)(Information[0, 0] % 10L) * 96 + imageMarche * 32, (int)(Information[0, 0] / 10L) * 128, 32, 32), Color.White);
                    spriteBatch.DrawString(Police, NomPerso((int)Information[0, 0]), new Vector2(50f, 130f), Color.Gold);

                    spriteBatch.DrawString(Police, NomAffinitePerso((int)Information[0, 0] + 1), new Vector2(50f, 155f), Color.Gold);
                    // Affinity icon from the Affinite sheet: its row is the character's entry in
                    // Principal.ListeAffinitePerso and its column is the walk frame.
                    spriteBatch.Draw(image3, new Vector2(10f, 163f), new Rectangle(imageMarche * 32, Principal.ListeAffinitePerso[Information[0, 0]] * 32, 32, 32), Color.White);
                    spriteBatch.DrawString(Police, NomPouvoirPerso((int)Information[0, 0]), new Vector2(50f, 180f), Color.Gold);

                    spriteBatch.Draw(image5, new Vector2(10f, 200f), new Rectangle(128, 32, 32, 32), Color.White);
                    // Row 1 is shown against the character's cost in Principal.ListeCoutCristaux,
                    // as in 3/5.
                    spriteBatch.DrawString(Police, Information[1, 0] + "/" + Principal.ListeCoutCristaux[Information[0, 0]], new Vector2(50f, 205f), Color.Gold);

                    AffBonus(10, 240, 1, 0, Animation, spriteBatch);
                    spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 19, 0) + Information[2, 0], new Vector2(50f, 245f), Color.Gold);

                    AffBonus(10, 275, 2, 0, Animation, spriteBatch);
                    // Row 3 is divided by 200 for display, so 300 shows 1.5.
                    float vitesse = Information[3, 0] / 200f;
                    spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 20, 0) + vitesse, new Vector2(50f, 280f), Color.Gold);

                    AffBonus(10, 310, 6, 0, Animation, spriteBatch);
                    spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 8, 0) + ": " + Information[4, 0], new Vector2(50f, 315f), Color.Gold);
                    // Rows 5 to 11 are flags: a value of 1 shows the matching bonus cell, and any
                    // other value shows the cell at column 0, row 6.
                    if (Information[5, 0] == 1L)
                        AffBonus(210, 150, 0, 1, Animation, spriteBatch);
                    else
                        AffBonus(210, 150, 0, 6, Animation, spriteBatch);
                    if (Information[6, 0] == 1L)
                        AffBonus(250, 115, 9, 0, Animation, spriteBatch);
                    else
                        AffBonus(250, 115, 0, 6, Animation, spriteBatch);
                    if (Information[7, 0] == 1L)
                        AffBonus(285, 115, 5, 0, Animation, spriteBatch);
                    else
                        AffBonus(285, 115, 0, 6, Animation, spriteBatch);
                    if (Information[8, 0] == 1L)
                        AffBonus(250, 150, 5, 1, Animation, spriteBatch);
                    else
                        AffBonus(250, 150, 0, 6, Animation, spriteBatch);
                    if (Information[9, 0] == 1L)
                        AffBonus(285, 150, 6, 1, Animation, spriteBatch);
                    else
                        AffBonus(285, 150, 0, 6, Animation, spriteBatch);
                    if (Information[10, 0] == 1L)
                        AffBonus(250, 185, 4, 0, Animation, spriteBatch);
                    else
                        AffBonus(250, 185, 0, 6, Animation, spriteBatch);
                    if (Information[11, 0] == 1L)
                        AffBonus(285, 185, 3, 0, Animation, spriteBatch);
                    else
                        AffBonus(285, 185, 0, 6, Animation, spriteBatch);
                    // Rows 15, 12, 13 and 14 are printed as percentages next to labels 25, 26, 28
                    // and 27.
                    spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 25, 0) + " : " + Information[15, 0] + "%", new Vector2(210f, 235f), Color.Gold);
                    spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 26, 0) + " : " + Information[12, 0] + "%", new Vector2(210f, 255f), Color.Gold);
                    spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 28, 0) + " : " + Information[13, 0] + "%", new Vector2(210f, 275f), Color.Gold);
                    spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 27, 0) + " : " + Information[14, 0] + "%", new Vector2(210f, 295f), Color.Gold);
                    break;
                case 25:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    if (selection != 1)
                        couleur = 125;
                    spriteBatch.Draw(image2, new Vector2(100f, 160f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 2)
                        couleur = 125;
                    spriteBatch.Draw(image3, new Vector2(100f, 190f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 3)
                        couleur = 125;
                    spriteBatch.Draw(image4, new Vector2(100f, 220f), new Color(couleur, couleur, couleur));
                    break;
                case 26:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    if (selection != 1)
                        couleur = 125;
                    spriteBatch.Draw(image2, new Vector2(100f, 160f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 2)
                        couleur = 125;
                    spriteBatch.Draw(image3, new Vector2(100f, 190f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 3)
                        couleur = 125;
                    spriteBatch.Draw(image4, new Vector2(100f, 220f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 4)
                        couleur = 125;
                    spriteBatch.Draw(image5, new Vector2(100f, 250f), new Color(couleur, couleur, couleur));
                    break;
                case 27:
                    switch ((Animation / 6) % 8)
                    {
                        case 0:
                        case 1:
                            imageMarche = 1;
                            break;
                        case 2:
                        case 3:
                            imageMarche = 2;
                            break;
                        case 4:
                        case 5:
                            imageMarche = 1;
                            break;
                        case 6:
                        case 7:
                            imageMarche = 0;
                            break;
                        default:
                            imageMarche = 0;
                            break;
                    }
                    // World record in column 0: rows 0 and 1 are the 0-based world and level,
                    // shown plus one. The world's tile row and its affinity icon also come from
                    // row 0.
                    int monde = (int)Information[0, 0] + 1;
                    int niveau = (int)Information[1, 0] + 1;
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    spriteBatch.Draw(image2, new Vector2(16f, 132f), new Rectangle(256, (monde - 1) * 32, 32, 32), Color.White);
                    spriteBatch.Draw(image2, new Vector2(48f, 132f), new Rectangle(288, (monde - 1) * 32, 32, 32), Color.White);
                    spriteBatch.Draw(image2, new Vector2(16f, 164f), new Rectangle(0, (monde - 1) * 32, 32, 32), Color.White);
                    spriteBatch.Draw(image2, new Vector2(48f, 164f), new Rectangle(160, (monde - 1) * 32, 32, 32), Color.White);
                    // The affinity icon row comes from Principal.ListeAffiniteMonde, indexed by
                    // the 0-based world.
                    spriteBatch.Draw(image3, new Vector2(20f, 216f), new Rectangle(imageMarche * 32, Principal.ListeAffiniteMonde[Information[0, 0]] * 32, 32, 32), Color.White);
                    spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 6, 0) + " " + monde + "   " + dataTexte.LigneTexte(0, 7, 0) + " " + niveau, new Vector2(85f, 130f), Color.Gold);
                    spriteBatch.DrawString(Police, NomMonde(monde), new Vector2(85f, 170f), Color.Gold);
                    spriteBatch.DrawString(Police, NomAffiniteMonde(monde), new Vector2(60f, 220f), Color.Gold);
                    spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 21, 0) + AffTempsJeu((int)Information[2, 0]), new Vector2(20f, 250f), Color.Gold);
                    // Row 3 values 1 to 3 append text 13, 14 or 15 after label 22, and 4 prints
                    // text 11 alone. Row 4 values 0 and 1 print text 9 or 10. Any other value
                    // prints nothing.
                    if (Information[3, 0] == 1L)
                        spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 22, 0) + dataTexte.LigneTexte(0, 13, 0), new Vector2(20f, 280f), Color.Gold);
                    else if (Information[3, 0] == 2L)
                        spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 22, 0) + dataTexte.LigneTexte(0, 14, 0), new Vector2(20f, 280f), Color.Gold);
                    else if (Information[3, 0] == 3L)
                        spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 22, 0) + dataTexte.LigneTexte(0, 15, 0), new Vector2(20f, 280f), Color.Gold);
                    else if (Information[3, 0] == 4L)
                        spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 11, 0), new Vector2(20f, 280f), Color.Gold);
                    if (Information[4, 0] == 0L)
                        spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 9, 0), new Vector2(20f, 300f), Color.Gold);
                    else if (Information[4, 0] == 1L)
                        spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 10, 0), new Vector2(20f, 300f), Color.Gold);
                    break;
                case 28:
                    switch ((Animation / 6) % 8)
                    {
                        case 0:
                        case 1:
                            imageMarche = 1;
                            break;
                        case 2:
                        case 3:
                            imageMarche = 2;
                            break;
                        case 4:
                        case 5:
                            imageMarche = 1;
                            break;
                        case 6:
                        case 7:
                            imageMarche = 0;
                            break;
                        default:
                            imageMarche = 0;
                            break;
                    }
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    // Library page for the 0-based character id in Nombre: sprite, name, affinity,
                    // power, cost prefixed with a minus sign, the 80 px portrait from image6, and
                    // the six lines from BiblioPerso.
                    spriteBatch.Draw(image2, new Vector2(40f, 100f), new Rectangle(Nombre % 10 * 96 + imageMarche * 32, Nombre / 10 * 128, 32, 32), Color.White);
                    spriteBatch.DrawString(Police, NomPerso(Nombre), new Vector2(80f, 100f), Color.Gold);
                    spriteBatch.DrawString(Police, NomAffinitePerso(Nombre + 1), new Vector2(80f, 135f), Color.Gold);
                    spriteBatch.Draw(image3, new Vector2(40f, 143f), new Rectangle(imageMarche * 32, Principal.ListeAffinitePerso[Nombre] * 32, 32, 32), Color.White);
                    spriteBatch.DrawString(Police, NomPouvoirPerso(Nombre), new Vector2(80f, 160f), Color.Gold);
                    spriteBatch.Draw(image5, new Vector2(40f, 180f), new Rectangle(128, 32, 32, 32), Color.White);
                    spriteBatch.DrawString(Police, "-" + Principal.ListeCoutCristaux[Nombre], new Vector2(80f, 185f), Color.Gold);
                    PortraitPerso(200, 76, Nombre, spriteBatch, image6);
                    BiblioPerso(spriteBatch);
                    break;
                case 29:
                    AffTouches(couleurG, couleur, spriteBatch);
                    break;
                case 30:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    if (selection != 1)
                        couleur = 125;
                    spriteBatch.Draw(image2, new Vector2(100f, 130f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 2)
                        couleur = 125;
                    spriteBatch.Draw(image3, new Vector2(100f, 160f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 3)
                        couleur = 125;
                    spriteBatch.Draw(image4, new Vector2(100f, 190f), new Color(couleur, couleur, couleur));
                    break;
                case 31:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    if (selection != 1)
                        couleur = 125;
                    spriteBatch.Draw(image2, new Vector2(100f, 200f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 2)
                        couleur = 125;
                    spriteBatch.Draw(image3, new Vector2(100f, 240f), new Color(couleur, couleur, couleur));
                    break;
                case 32:
                    idClasse = selection - 1;
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    // Class carousel: the icons are 32 px cells of image2, ten per row, wrapped by
                    // Principal.MAXCLASSES and locked above Information[0,1] + 1 as on type 5.
                    // InfoClasse receives the 0-based id selection - 1.
                    spriteBatch.Draw(image2, new Vector2(140 - Anime, 142f), new Rectangle(idClasse % 10 * 32, idClasse / 10 * 32, 32, 32), new Color(couleur, couleur, couleur));
                    if (idClasse > Information[0, 1] + 1)
                        spriteBatch.Draw(image3, new Vector2(140 - Anime, 142f), Color.White);
                    // The heading uses the larger title font, with joueur appended.
                    spriteBatch.DrawString(PoliceTitre, dataTexte.LigneTexte(0, 29, 0) + joueur.ToString(), new Vector2(60f, 70f), Color.Gold);
                    couleur = 125;
                    idClasse = selection - 2;
                    if (idClasse < 0)
                        idClasse += Principal.MAXCLASSES;
                    spriteBatch.Draw(image2, new Vector2(100 - Anime, 142f), new Rectangle(idClasse % 10 * 32, idClasse / 10 * 32, 32, 32), new Color(couleur, couleur, couleur));
                    if (idClasse > Information[0, 1] + 1)
                        spriteBatch.Draw(image3, new Vector2(100 - Anime, 142f), new Color(couleur, couleur, couleur));
                    idClasse = selection - 3;
                    if (idClasse < 0)
                        idClasse += Principal.MAXCLASSES;
                    spriteBatch.Draw(image2, new Vector2(60 - Anime, 142f), new Rectangle(idClasse % 10 * 32, idClasse / 10 * 32, 32, 32), new Color(couleur, couleur, couleur));
                    if (idClasse > Information[0, 1] + 1)
                        spriteBatch.Draw(image3, new Vector2(60 - Anime, 142f), new Color(couleur, couleur, couleur));
                    idClasse = selection - 4;
                    if (idClasse < 0)
                        idClasse += Principal.MAXCLASSES;
                    spriteBatch.Draw(image2, new Vector2(20 - Anime, 142f), new Rectangle(idClasse % 10 * 32, idClasse / 10 * 32, 32, 32), new Color(couleur, couleur, couleur));
                    if (idClasse > Information[0, 1] + 1)
                        spriteBatch.Draw(image3, new Vector2(20 - Anime, 142f), new Color(couleur, couleur, couleur));
                    idClasse = selection;
                    if (idClasse >= Principal.MAXCLASSES)
                        idClasse -= Principal.MAXCLASSES;
                    spriteBatch.Draw(image2, new Vector2(180 - Anime, 142f), new Rectangle(idClasse % 10 * 32, idClasse / 10 * 32, 32, 32), new Color(couleur, couleur, couleur));
                    if (idClasse > Information[0, 1] + 1)
                        spriteBatch.Draw(image3, new Vector2(180 - Anime, 142f), new Color(couleur, couleur, couleur));
                    idClasse = selection + 1;
                    if (idClasse >= Principal.MAXCLASSES)
                        idClasse -= Principal.MAXCLASSES;
                    spriteBatch.Draw(image2, new Vector2(220 - Anime, 142f), new Rectangle(idClasse % 10 * 32, idClasse / 10 * 32, 32, 32), new Color(couleur, couleur, couleur));
                    if (idClasse > Information[0, 1] + 1)
                        spriteBatch.Draw(image3, new Vector2(220 - Anime, 142f), new Color(couleur, couleur, couleur));
                    idClasse = selection + 2;
                    if (idClasse >= Principal.MAXCLASSES)
                        idClasse -= Principal.MAXCLASSES;
                    spriteBatch.Draw(image2, new Vector2(260 - Anime, 142f), new Rectangle(idClasse % 10 * 32, idClasse / 10 * 32, 32, 32), new Color(couleur, couleur, couleur));
                    if (idClasse > Information[0, 1] + 1)
                        spriteBatch.Draw(image3, new Vector2(260 - Anime, 142f), new Color(couleur, couleur, couleur));
                    idClasse = selection - 5;
                    if (idClasse < 0)
                        idClasse += Principal.MAXCLASSES;
                    spriteBatch.Draw(image2, new Vector2(-20 - Anime, 142f), new Rectangle(idClasse % 10 * 32, idClasse / 10 * 32, 32, 32), new Color(couleur, couleur, couleur));
                    if (idClasse > Information[0, 1] + 1)
                        spriteBatch.Draw(image3, new Vector2(-20 - Anime, 142f), new Color(couleur, couleur, couleur));
                    idClasse = selection + 3;
                    if (idClasse >= Principal.MAXCLASSES)
                        idClasse -= Principal.MAXCLASSES;
                    spriteBatch.Draw(image2, new Vector2(300 - Anime, 142f), new Rectangle(idClasse % 10 * 32, idClasse / 10 * 32, 32, 32), new Color(couleur, couleur, couleur));
                    if (idClasse > Information[0, 1] + 1)
                        spriteBatch.Draw(image3, new Vector2(300 - Anime, 142f), new Color(couleur, couleur, couleur));
                    InfoClasse(selection - 1, spriteBatch);
                    break;
                case 33:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    // Texte[0] to Texte[7] hold the current values of the first eight options.
                    // Each is drawn at x 208, 3 px below its 30 px row, and the ninth entry has no
                    // value.
                    spriteBatch.DrawString(Police, Texte[0], new Vector2(208f, 103f), Color.Gold);
                    spriteBatch.DrawString(Police, Texte[1], new Vector2(208f, 133f), Color.Gold);
                    spriteBatch.DrawString(Police, Texte[2], new Vector2(208f, 163f), Color.Gold);
                    spriteBatch.DrawString(Police, Texte[3], new Vector2(208f, 193f), Color.Gold);
                    spriteBatch.DrawString(Police, Texte[4], new Vector2(208f, 223f), Color.Gold);
                    spriteBatch.DrawString(Police, Texte[5], new Vector2(208f, 253f), Color.Gold);
                    spriteBatch.DrawString(Police, Texte[6], new Vector2(208f, 283f), Color.Gold);
                    spriteBatch.DrawString(Police, Texte[7], new Vector2(208f, 313f), Color.Gold);
                    if (selection != 1)
                        couleur = 125;
                    spriteBatch.Draw(image2, new Vector2(100f, 100f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 2)
                        couleur = 125;
                    spriteBatch.Draw(image3, new Vector2(100f, 130f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 3)
                        couleur = 125;
                    spriteBatch.Draw(image4, new Vector2(100f, 160f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 4)
                        couleur = 125;
                    spriteBatch.Draw(image5, new Vector2(100f, 190f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 5)
                        couleur = 125;
                    spriteBatch.Draw(image6, new Vector2(100f, 220f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 6)
                        couleur = 125;
                    spriteBatch.Draw(image7, new Vector2(100f, 250f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 7)
                        couleur = 125;
                    spriteBatch.Draw(image8, new Vector2(100f, 280f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 8)
                        couleur = 125;
                    spriteBatch.Draw(image9, new Vector2(100f, 310f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 9)
                        couleur = 125;
                    spriteBatch.Draw(image10, new Vector2(100f, 340f), new Color(couleur, couleur, couleur));
                    break;
                case 34:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    if (selection != 1)
                        couleur = 125;
                    spriteBatch.Draw(image2, new Vector2(100f, 150f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 2)
                        couleur = 125;
                    spriteBatch.Draw(image3, new Vector2(100f, 185f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 3)
                        couleur = 125;
                    spriteBatch.Draw(image4, new Vector2(100f, 215f), new Color(couleur, couleur, couleur));
                    break;
                case 35:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    // Texte[0] sits beside entry 1 and Texte[1] beside entry 3. Entries 2 and 4
                    // use the same texture, loaded twice.
                    spriteBatch.DrawString(Police, Texte[0], new Vector2(205f, 153f), Color.Gold);
                    spriteBatch.DrawString(Police, Texte[1], new Vector2(205f, 213f), Color.Gold);
                    if (selection != 1)
                        couleur = 125;
                    spriteBatch.Draw(image2, new Vector2(100f, 150f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 2)
                        couleur = 125;
                    spriteBatch.Draw(image3, new Vector2(100f, 180f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 3)
                        couleur = 125;
                    spriteBatch.Draw(image4, new Vector2(100f, 210f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 4)
                        couleur = 125;
                    spriteBatch.Draw(image5, new Vector2(100f, 240f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 5)
                        couleur = 125;
                    spriteBatch.Draw(image6, new Vector2(100f, 270f), new Color(couleur, couleur, couleur));
                    break;
                case 36:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    if (selection != 1)
                        couleur = 125;
                    spriteBatch.Draw(image2, new Vector2(100f, 150f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 2)
                        couleur = 125;
                    spriteBatch.Draw(image3, new Vector2(100f, 185f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 3)
                        couleur = 125;
                    spriteBatch.Draw(image4, new Vector2(100f, 215f), new Color(couleur, couleur, couleur));
                    break;
                case 37:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    spriteBatch.DrawString(Police, Texte[0], new Vector2(205f, 153f), Color.Gold);
                    spriteBatch.DrawString(Police, Texte[1], new Vector2(205f, 183f), Color.Gold);
                    spriteBatch.DrawString(Police, Texte[2], new Vector2(205f, 213f), Color.Gold);
                    spriteBatch.DrawString(Police, Texte[3], new Vector2(205f, 243f), Color.Gold);
                    if (selection != 1)
                        couleur = 125;
                    spriteBatch.Draw(image2, new Vector2(100f, 150f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 2)
                        couleur = 125;
                    spriteBatch.Draw(image3, new Vector2(100f, 180f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 3)
                        couleur = 125;
                    spriteBatch.Draw(image4, new Vector2(100f, 210f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 4)
                        couleur = 125;
                    spriteBatch.Draw(image5, new Vector2(100f, 240f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 5)
                        couleur = 125;
                    spriteBatch.Draw(image6, new Vector2(100f, 270f), new Color(couleur, couleur, couleur));
                    break;
                case 38:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    // Texte[0] to Texte[4] go through Convert.ToInt32 below, so they must hold
                    // integer text or the call throws FormatException. Texte[1] and Texte[2] fill
                    // the image2 bar, and Texte[3] and Texte[4] are counts out of 19.
                    spriteBatch.DrawString(PoliceTitre, dataTexte.LigneTexte(0, 31, 0) + " " + Texte[0], new Vector2(20f, 115f), Color.Gold);
                    spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 32, 0) + " " + Texte[1] + "/" + Texte[2], new Vector2(20f, 160f), Color.Gold);
                    // The bar width is 289 times Texte[1] / Texte[2]: 150 of 300 gives 144 px.
                    spriteBatch.Draw(image2, new Vector2(22f, 185f), new Rectangle(0, 0, (int)(289.0 * (Convert.ToInt32(Texte[1]) / (double)Convert.ToInt32(Texte[2]))), 6), Color.White);
                    spriteBatch.Draw(image4, new Vector2(20f, 183f), Color.White);
                    spriteBatch.DrawString(Police, "1 " + dataTexte.LigneTexte(0, 4, 0) + ": " + dataTexte.LigneTexte(0, 6, 0) + " " + Texte[3] + "/" + 19 + " " + dataTexte.LigneTexte(0, 3, 0), new Vector2(20f, 215f), Color.Gold);
                    // Each unit is 10 px wide, so 19 of 19 fills 190 px.
                    spriteBatch.Draw(image3, new Vector2(22f, 240f), new Rectangle(0, 0, 10 * Convert.ToInt32(Texte[3]), 6), Color.White);
                    spriteBatch.Draw(image5, new Vector2(20f, 238f), Color.White);
                    spriteBatch.DrawString(Police, "2 " + dataTexte.LigneTexte(0, 4, 0) + ": " + dataTexte.LigneTexte(0, 6, 0) + " " + Texte[4] + "/" + 19 + " " + dataTexte.LigneTexte(0, 3, 0), new Vector2(20f, 270f), Color.Gold);
                    spriteBatch.Draw(image3, new Vector2(22f, 295f), new Rectangle(0, 0, 10 * Convert.ToInt32(Texte[4]), 6), Color.White);
                    spriteBatch.Draw(image5, new Vector2(20f, 293f), Color.White);
                    spriteBatch.DrawString(Police, dataTexte.LigneTexte(1, 21, 1) + ": " + Nombre + "/" + Principal.NBRMAXSUCCES, new Vector2(20f, 325f), Color.Gold);
                    // The bar is 200 px scaled by completed achievements: 10 of 40 gives 50 px.
                    spriteBatch.Draw(image3, new Vector2(22f, 350f), new Rectangle(0, 0, (int)(200f * (Nombre / (float)Principal.NBRMAXSUCCES)), 6), Color.White);
                    spriteBatch.Draw(image5, new Vector2(20f, 349f), Color.White);
                    // Adds 2 per unit of Texte[0] above 1: a value of 1 shows +0% and 6 shows
                    // +10%. The same text follows all four stat labels.
                    string format = " : +" + (Convert.ToInt32(Texte[0]) * 2 - 2) + "%";
                    spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 25, 0) + format, new Vector2(210f, 100f), Color.Gold);
                    spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 26, 0) + format, new Vector2(210f, 120f), Color.Gold);
                    spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 28, 0) + format, new Vector2(210f, 140f), Color.Gold);
                    spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 27, 0) + format, new Vector2(210f, 160f), Color.Gold);
                    break;
                case 39:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    if (selection != 1)
                        couleur = 125;
                    spriteBatch.Draw(image2, new Vector2(100f, 185f), new Color(couleur, couleur, couleur));
                    couleur = 255;
                    if (selection != 2)
                        couleur = 125;
                    spriteBatch.Draw(image3, new Vector2(100f, 215f), new Color(couleur, couleur, couleur));
                    break;
                case 40:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    // Shows selection - 1 as the percentage, so 101 reads 100%.
                    spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 30, 0) + " < " + (selection - 1) + "% >", new Vector2(50f, 183f), Color.Gold);
                    break;
                case 41:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 30, 0) + " < " + (selection - 1) + "% >", new Vector2(50f, 183f), Color.Gold);
                    break;
                case 99:
                    spriteBatch.Draw(image1, new Vector2(0f, 0f), Color.White);
                    spriteBatch.DrawString(Police, selection.ToString(), new Vector2(120f, 100f), Color.Gold);
                    // This indexes the font's character list with selection, which Selection keeps
                    // within the list.
                    spriteBatch.DrawString(Police, Police.Characters[selection].ToString(), new Vector2(120f, 150f), Color.Gold);
                    break;
            }
            // The title is drawn last on every screen, so it sits above the background and items.
            AffTitre(spriteBatch);
        }
        /// <summary>
        /// Counts achievements whose progress equals the maximum exactly; a progress value that is
        /// not equal to it does not count.
        /// </summary>
        private int NbrSuccesTerminer()
        {
            int nbr = 0;
            for (int index = 0; index < Principal.NBRMAXSUCCES; ++index)
            {
                if (ListeScuces[index] == Principal.ListeMaxSucces[index])
                    ++nbr;
            }
            return nbr;
        }
        /// <summary>
        /// Condition text for a 0-based achievement id, from text category 8.
        /// </summary>
        private string DrawSucCondition(int id)
        {
            string str = dataTexte.LigneTexte(0, 2, 0);
            str = dataTexte.LigneTexte(8, id, 0);
            return str;
        }
        /// <summary>
        /// Draws one achievement row at y minus the slide offset: the title, a progress bar over
        /// image2, the percentage or completion text, and an icon from image4 (32 px cells, ten per
        /// row).
        /// </summary>
        private void DrawSucces(int y, int id, SpriteBatch spriteBatch)
        {
            float pourcentage = 0.0f;
            y -= Anime;
            string titre = dataTexte.LigneTexte(9, id, 0);
            // Percentage with one decimal, truncated: 7 of 9 gives 7000 / 9 = 777, which becomes
            // 77.7. ListeMaxSucces[id] must be non-zero, since long integer division by zero
            // throws.
            pourcentage = (int)((ListeScuces[id] * 1000L) / Principal.ListeMaxSucces[id]) / 10f;
            // Exactly 100 means progress equals the maximum. The row then gets a green full bar,
            // text 3 followed by an exclamation mark, and a full-colour icon.
            if (pourcentage == 100.0)
            {
                spriteBatch.Draw(image2, new Vector2(60f, y + 27), Color.White);
                spriteBatch.Draw(image2, new Vector2(60f, y + 27), Color.Green);
                spriteBatch.DrawString(Police, titre, new Vector2(60f, y), Color.Gold);
                spriteBatch.DrawString(Police, dataTexte.LigneTexte(0, 3, 0) + "!", new Vector2(60f, y + 20), Color.Green);
                spriteBatch.Draw(image4, new Vector2(28f, y + 10), new Rectangle((id % 10) * 32, (id / 10) * 32, 32, 32), Color.White);
            }
            else
            {
                Color couleur = Color.White;
                // Colour bands by percentage: below 20 red, 20 to 40 orange-red, 40 to 60 orange,
                // 60 to 80 yellow, and 80 to 100 yellow-green.
                if (pourcentage < 100.0)
                    couleur = Color.YellowGreen;
                if (pourcentage < 80.0)
                    couleur = Color.Yellow;
                if (pourcentage < 60.0)
                    couleur = Color.Orange;
                if (pourcentage < 40.0)
                    couleur = Color.OrangeRed;
                if (pourcentage < 20.0)
                    couleur = Color.Red;
                spriteBatch.Draw(image2, new Vector2(60f, y + 27), Color.White);
                // The bar grows 2 px per whole percent from a 2 px minimum, so 77.7 gives 2 + 77*2
                // = 156 px.
                spriteBatch.Draw(image2, new Vector2(60f, y + 27), new Rectangle(0, 0, 2 + (int)pourcentage * 2, 12), couleur);
                spriteBatch.Draw(image2, new Vector2(60f, y + 27), new Rectangle(0, 0, 2 + (int)pourcentage * 2, 12), couleur);
                spriteBatch.DrawString(Police, titre, new Vector2(60f, y), Color.DarkOrange);
                spriteBatch.DrawString(Police, pourcentage + "%", new Vector2(60f, y + 20), Color.Red);
                // Icons of unfinished achievements are drawn dark and almost transparent.
                spriteBatch.Draw(image4, new Vector2(28f, y + 10), new Rectangle((id % 10) * 32, (id / 10) * 32, 32, 32), new Color(50, 50, 50, 25));
            }
        }
    }
}
