/*
 * Plays scripted cut-scenes as tick-driven timelines. The constructor picks a background and
 * starting positions from type. Each Update call then advances the tick counter Avencement and
 * runs that scene's script, which moves up to three sprite characters, fades the picture and
 * raises numbered events. Update returns those event numbers to the caller, and on the script's
 * last tick it sets Avencement to -1. Draw shows the state left by the latest Update, tinting the
 * background and characters with the shared fade colour filtreFont, so scripts change only fields
 * and never draw.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BomberMaze
{
    class Cinematique
    {
        /// <summary>
        /// Full-screen background chosen by type in ChargerImage and drawn at the origin with the
        /// fade tint.
        /// </summary>
        Texture2D fond;

        /// <summary>
        /// Sprite sheet holding every character; DrawPerso cuts 32 by 32 cells out of it.
        /// </summary>
        Texture2D perso;
        SpriteFont police;
        /// <summary>
        /// Pixels a character moves per tick in DeplacemntPerso, so a walk lasting n ticks covers
        /// 2n pixels.
        /// </summary>
        public const int VITESSE = 2;

        /// <summary>
        /// Tint for the background and characters, set to a grey level by Eclerement: black hides
        /// the picture and brighter greys reveal it. Fade-ins stop at 250, not 255, and DrawPerso
        /// tests for that exact value.
        /// </summary>
        Color filtreFont;

        bool effetSon;
        ContentManager Content;
        /// <summary>
        /// Scenes 4 and 6 call Chargement on it at each flash tick, passing effetSon through.
        /// </summary>
        public Son muz;
        /// <summary>
        /// Screen positions of the three characters; DrawPerso draws each sprite 3 pixels above its
        /// Y.
        /// </summary>
        int Xperso1, Xperso2, Xperso3;
        int Yperso1, Yperso2, Yperso3;
        /// <summary>
        /// Sprite IDs of the three characters; -1 hides that character in Draw, and any other value
        /// selects its block on the sheet.
        /// </summary>
        int IDperso1, IDperso2, IDperso3;
        /// <summary>
        /// Facing of each character, 1 up, 2 right, 3 down, 4 left, stored by DeplacemntPerso and
        /// used to pick the sprite row.
        /// </summary>
        int VuePerso1, VuePerso2, VuePerso3;
        /// <summary>
        /// Walk-cycle counters kept in 0 to 31 by CalculAnim, advanced once per movement tick.
        /// </summary>
        int animePerso1, animePerso2, animePerso3;
        /// <summary>
        /// The third character's own tint, switched between aqua and white by the flash sequence of
        /// scenes 4 and 6.
        /// </summary>
        Color filtrePerso3;
        /// <summary>
        /// Ticks since the scene began, raised at the start of each Update; -1 after the last tick
        /// signals the end of the scene.
        /// </summary>
        public int Avencement;
        /// <summary>
        /// Scene selector 0 to 6; any other value loads no background and runs no script.
        /// </summary>
        public int type;


        /// <summary>
        /// type is stored before ChargerImage and Initialisation because both switch on it.
        /// filtreFont starts white, but Initialisation sets it to black for every scene 0 to 6, so
        /// each scene opens black until its fade-in.
        /// </summary>
        public Cinematique(int type, int perso1, int perso2, int perso3, ContentManager Content, bool EffetSon)
        {
            this.Content = Content;
            muz = new Son(Content);
            effetSon = EffetSon;
            this.type = type;
            IDperso1 = perso1;
            IDperso2 = perso2;
            IDperso3 = perso3;
            perso = Content.Load<Texture2D>("Global/Perso");
            police = Content.Load<SpriteFont>("Global/Info");
            Avencement = 0;
            filtreFont = Color.White;
            ChargerImage();
            Initialisation();
        }

        /// <summary>
        /// Scenes with the same setting share one background: 1 and 2 use one image, 3 to 6
        /// another.
        /// </summary>
        void ChargerImage()
        {
            switch (type)
            {
                case 0:
                    fond = Content.Load<Texture2D>("Message/FontIntro");
                    break;

                case 1:
                case 2:
                    fond = Content.Load<Texture2D>("Message/CineOpen");
                    break;

                case 3:
                case 4:
                case 5:
                case 6:
                    fond = Content.Load<Texture2D>("Message/CineMonde");
                    break;
            }
        }

        /// <summary>
        /// Places and faces the characters. Scenes 3 to 6 start the walker at X 112 rather than
        /// 144, the second character starts 48 pixels below the first, and the third stands at
        /// (240, 43) facing down with an aqua tint.
        /// </summary>
        void Initialisation()
        {
            switch(type)
            {
                case 0:
                    filtreFont = Color.Black;
                    break;
                case 1:
                    filtreFont = Color.Black;
                    Xperso1 = 144;
                    Yperso1 = 438;
                    animePerso1 = 0;
                    VuePerso1 = 1;
                    break;
                case 2:
                    filtreFont = Color.Black;
                    Xperso1 = 144;
                    Yperso1 = 438;
                    animePerso1 = 0;

                    Xperso2 = 144;
                    Yperso2 = 486;
                    animePerso2 = 0;
                    break;
                case 3:
                    filtreFont = Color.Black;
                    Xperso1 = 112;
                    Yperso1 = 438;
                    animePerso1 = 0;
                    VuePerso1 = 1;
                    break;
                case 4:
                    filtreFont = Color.Black;
                    Xperso1 = 112;
                    Yperso1 = 438;
                    VuePerso1 = 1;
                    animePerso1 = 0;

                    Xperso3 = 240;
                    Yperso3 = 43;
                    animePerso3 = 0;
                    VuePerso3 = 3;
                    filtrePerso3 = Color.Aqua;
                    break;
                case 5:
                    filtreFont = Color.Black;
                    Xperso1 = 112;
                    Yperso1 = 438;
                    animePerso1 = 0;
                    VuePerso1 = 1;
                    VuePerso2 = 1;

                    Xperso2 = 112;
                    Yperso2 = 486;
                    animePerso2 = 0;
                    break;
                case 6:
                    filtreFont = Color.Black;
                    Xperso1 = 112;
                    Yperso1 = 438;
                    animePerso1 = 0;
                    VuePerso1 = 1;
                    VuePerso2 = 1;

                    Xperso2 = 112;
                    Yperso2 = 486;
                    animePerso2 = 0;

                    Xperso3 = 240;
                    Yperso3 = 43;
                    animePerso3 = 0;
                    VuePerso3 = 3;
                    filtrePerso3 = Color.Aqua;
                    break;
            }
        }

        /// <summary>
        /// Returns the script's event number for this tick, 0 when nothing happens. When a script
        /// returns -1 the call returns 0 and leaves Avencement at -1. A further call would raise it
        /// back to 0 and run the script again from the start.
        /// </summary>
        public int Update()
        {
            int retour = 0;
            Avencement++;
            switch (type)
            {
                case 0:
                    retour = Intro(Avencement);
                    break;

                case 1:
                    retour = Opening1perso(Avencement);
                    break;

                case 2:
                    retour = Opening2perso(Avencement);
                    break;

                case 3:
                    retour = MondepersoPasPrisonier(Avencement);
                    break;

                case 4:
                    retour = MondepersoAvecPrisonier(Avencement);
                    break;

                case 5:
                    retour = Monde2persoPasPrisonier(Avencement);
                    break;

                case 6:
                    retour = Monde2persoAvecPrisonier(Avencement);
                    break;
            }
            if (retour == -1)
            {
                retour = 0;
                Avencement = -1; // -1, envoie le signale au Jeu de la fine de la Cinematique.
            }
            return retour;
        }

        /// <summary>
        /// Ticks 1 to 9 stay black, and ticks 10 to 60 fade in at 5 grey levels a tick (tick 35
        /// gives 125). Ticks 71 to 76 return events 1 to 6 on successive ticks, 1800 to 1850 fade
        /// out from 255 down to 5, and tick 1851 ends the scene.
        /// </summary>
        int Intro(int Avencement)
        {
            int etat=0;
            if (Avencement < 10) etat = 0;
            else if (Avencement < 61) Eclerement((Avencement - 10) * 5);
            else if (Avencement < 71) etat = 0;
            else if (Avencement < 77) etat = Avencement - 70;
            else if (Avencement < 1800) etat = 0;
            else if (Avencement < 1851) Eclerement(255-(Avencement - 1800) * 5);
            else etat = -1;
            return etat;
        }
        /// <summary>
        /// The walk lasts 119 ticks, 238 pixels from Y 438 to 200. Ticks 120 and 121 raise events 1
        /// and 2, ticks 780 to 836 walk up 114 more pixels, 837 to 887 fade out, and 888 ends the
        /// scene.
        /// </summary>
        int Opening1perso(int Avencement)
        {
            int etat=0;
            // This fade-in is a separate if, so during ticks 1 to 50 the picture brightens while
            // the walk below runs.
            if (Avencement < 51) Eclerement(Avencement * 5);
            if (Avencement < 120) DeplacemntPerso(1,1);
            else if (Avencement == 120) etat = 1;
            else if (Avencement == 121) etat = 2;
            else if (Avencement < 780) etat = 0;
            else if (Avencement < 837) DeplacemntPerso(1,1);
            else if (Avencement < 888) Eclerement(255 - (Avencement - 837) * 5);
            else etat = -1;
            return etat;
        }
        /// <summary>
        /// Both characters walk up together on ticks 1 to 119, events 1 to 3 come on ticks 150 to
        /// 152, both walk up again from 1200 to 1256, and tick 1308 ends the scene after the
        /// fade-out.
        /// </summary>
        int Opening2perso(int Avencement)
        {
            int etat = 0;
            if (Avencement < 51) Eclerement(Avencement * 5);
            if (Avencement < 120)
            {
                DeplacemntPerso(1, 1);
                DeplacemntPerso(2, 1);
            }
            // A new if chain starts here, so tick 120 still reaches the else branches. On tick 121
            // the first character steps up then down: its position is unchanged, but it ends
            // facing down with its walk cycle two steps on.
            if (Avencement == 121)
            {
                DeplacemntPerso(1, 1);
                DeplacemntPerso(1, 3);
            }
            else if (Avencement < 150) etat = 0;
            else if (Avencement == 150) etat = 1;
            else if (Avencement == 151) etat = 2;
            else if (Avencement == 152) etat = 3;
            else if (Avencement < 1200) etat = 0;
            else if (Avencement < 1257)
            {
                DeplacemntPerso(1, 1);
                DeplacemntPerso(2, 1);
            }
            else if (Avencement < 1308) Eclerement(255 - (Avencement - 1257) * 5); 
            else etat = -1;
            return etat;
        }
        /// <summary>
        /// The character walks up for 147 ticks (Y 438 to 144), left for 32 ticks (X 112 to 48),
        /// then up for 90 ticks to Y -36, above the top edge, before the fade-out and the end on
        /// tick 321.
        /// </summary>
        int MondepersoPasPrisonier(int Avencement)
        {
            int etat=0;
            if (Avencement < 51) Eclerement(Avencement * 5);
            if (Avencement < 148) DeplacemntPerso(1, 1);
            else if (Avencement < 180) DeplacemntPerso(1, 4);
            else if (Avencement < 270) DeplacemntPerso(1, 1);
            else if (Avencement < 321) Eclerement(255 - (Avencement - 270) * 5);
            else etat = -1;
            return etat;
        }
        /// <summary>
        /// The second character retraces the first one's path 24 ticks later. Starting 48 pixels
        /// lower, it reaches Y 144 on tick 171 (486 - 171 × 2), which the first reached on tick
        /// 147, and then goes left for the same 32 ticks.
        /// </summary>
        int Monde2persoPasPrisonier(int Avencement)
        {
            int etat=0;
            if (Avencement < 51) Eclerement(Avencement * 5);
            if (Avencement < 148)
            {
                DeplacemntPerso(1, 1);
                DeplacemntPerso(2, 1);
            }
            else if (Avencement < 172) 
            {
                DeplacemntPerso(1, 4); 
                DeplacemntPerso(2, 1);
            }
            else if (Avencement < 180) 
            {
                DeplacemntPerso(1, 4);
                DeplacemntPerso(2, 4);
            }
            else if (Avencement < 204) 
            {
                DeplacemntPerso(1, 1);
                DeplacemntPerso(2, 4);
            }
            else if (Avencement < 290) 
            {
                DeplacemntPerso(1, 1);
                DeplacemntPerso(2, 1);
            }
            else if (Avencement < 341) Eclerement(255 - (Avencement - 290) * 5); 
            else etat = -1;
            return etat;
        }
        /// <summary>
        /// The first character walks up to Y 208 and raises event 1 on tick 120. It then goes right
        /// 128 pixels to X 240 and up 124 pixels to Y 84, below the third character. Event 2 comes
        /// on 580, then the flashes, then events 3 to 5 on ticks 900, 1200 and 1530. Both
        /// characters then leave. The fade-out counts from tick 2201, so it runs from 250 on tick
        /// 2202 to 5 on 2251, and 2252 ends the scene.
        /// </summary>
        int MondepersoAvecPrisonier(int Avencement)
        {
            int etat=0;
            if (Avencement < 51) Eclerement(Avencement * 5);
            if (Avencement < 116) DeplacemntPerso(1, 1);
            else if (Avencement < 120) etat = 0;
            else if (Avencement == 120) etat = 1;
            else if (Avencement < 410) etat = 0;
            else if (Avencement < 474) DeplacemntPerso(1, 2);
            else if (Avencement < 536) DeplacemntPerso(1, 1);
            else if (Avencement < 580) etat = 0;
            else if (Avencement == 580) etat = 2;
            else if (Avencement == 690)
            {
                // Ticks 690 to 728 switch the third character between white and aqua at shrinking
                // gaps (10, 5, 10, 5, 2, 2, 1, 1, 1, 1 ticks). Each switch calls Chargement with
                // 10, and the last uses 9 and leaves the tint white. Ticks between these exact
                // values fall through to the Avencement < 900 branch.
                filtrePerso3 = Color.White;
                muz.Chargement(10, 0, 0, effetSon);
            }
            else if (Avencement == 700)
            {
                filtrePerso3 = Color.Aqua;
                muz.Chargement(10, 0, 0, effetSon);
            }
            else if (Avencement == 705)
            {
                filtrePerso3 = Color.White;
                muz.Chargement(10, 0, 0, effetSon);
            }
            else if (Avencement == 715)
            {
                filtrePerso3 = Color.Aqua;
                muz.Chargement(10, 0, 0, effetSon);
            }
            else if (Avencement == 720)
            {
                filtrePerso3 = Color.White;
                muz.Chargement(10, 0, 0, effetSon);
            }
            else if (Avencement == 722)
            {
                filtrePerso3 = Color.Aqua;
                muz.Chargement(10, 0, 0, effetSon);
            }
            else if (Avencement == 724)
            {
                filtrePerso3 = Color.White;
                muz.Chargement(10, 0, 0, effetSon);
            }
            else if (Avencement == 725)
            {
                filtrePerso3 = Color.Aqua;
                muz.Chargement(10, 0, 0, effetSon);
            }
            else if (Avencement == 726)
            {
                filtrePerso3 = Color.White;
                muz.Chargement(10, 0, 0, effetSon);
            }
            else if (Avencement == 727)
            {
                filtrePerso3 = Color.Aqua;
                muz.Chargement(10, 0, 0, effetSon);
            }
            else if (Avencement == 728)
            {
                filtrePerso3 = Color.White;
                muz.Chargement(9, 0, 0, effetSon);
            }
            else if (Avencement < 900) etat = 0;
            else if (Avencement == 900) etat = 3;
            else if (Avencement < 1200) etat = 0;
            else if (Avencement == 1200) etat = 4;
            else if (Avencement < 1530) etat = 0;
            else if (Avencement == 1530) etat = 5;
            else if (Avencement < 1900) etat = 0;
            else if (Avencement < 1962)
            {
                // From tick 1900 the third character repeats the first one's turns 20 ticks late.
                // The first goes down 62 ticks, left 65, up 33, left 32 and up 90, stopping at
                // 2181. The third goes down 82 ticks (Y 43 to 207, beside the first at 208), then
                // the same left, up, left and up legs, stopping at 2201.
                DeplacemntPerso(1, 3);
                DeplacemntPerso(3, 3);
            }
            else if (Avencement < 1982)
            {
                DeplacemntPerso(1, 4);
                DeplacemntPerso(3, 3);
            }
            else if (Avencement < 2027)
            {
                DeplacemntPerso(1, 4);
                DeplacemntPerso(3, 4);
            }
            else if (Avencement < 2047)
            {
                DeplacemntPerso(1, 1);
                DeplacemntPerso(3, 4);
            }
            else if (Avencement < 2060)
            {
                DeplacemntPerso(1, 1);
                DeplacemntPerso(3, 1);
            }
            else if (Avencement < 2080)
            {
                DeplacemntPerso(1, 4);
                DeplacemntPerso(3, 1);
            }
            else if (Avencement < 2092)
            {
                DeplacemntPerso(1, 4);
                DeplacemntPerso(3, 4);
            }
            else if (Avencement < 2112)
            {
                DeplacemntPerso(1, 1);
                DeplacemntPerso(3, 4);
            }
            else if (Avencement < 2182)
            {
                DeplacemntPerso(1, 1);
                DeplacemntPerso(3, 1);
            }
            else if (Avencement < 2202) DeplacemntPerso(3, 1);
            else if (Avencement < 2252) Eclerement(255 - (Avencement - 2201) * 5);
            else etat = -1;
            return etat;
        }
        /// <summary>
        /// Follows MondepersoAvecPrisonier up to tick 2046. The second character walks up beside
        /// the first at the start and then waits at Y 256. The fade-out counts from tick 2226, so
        /// on ticks 2222 to 2226 the value runs 275 down to 255 and Eclerement clamps it to 255.
        /// The scene ends on tick 2277.
        /// </summary>
        int Monde2persoAvecPrisonier(int Avencement)
        {
            int etat=0;
            if (Avencement < 51) Eclerement(Avencement * 5);
            if (Avencement < 116) 
            {
                DeplacemntPerso(1, 1);
                DeplacemntPerso(2, 1);
            }
            else if (Avencement < 118) etat = 0;
            else if(Avencement == 118)
            {
                // The up and down steps cancel, so tick 118 only turns the first character to face
                // down; ticks 116, 117 and 119 do nothing.
                DeplacemntPerso(1, 1);
                DeplacemntPerso(1, 3);
            }
            else if (Avencement == 120) etat = 1;
            else if (Avencement < 410) etat = 0;
            else if (Avencement < 474) DeplacemntPerso(1, 2);
            else if (Avencement < 536) DeplacemntPerso(1, 1);
            else if (Avencement < 580) etat = 0;
            else if (Avencement == 580) etat = 2;
            else if (Avencement == 690)
            {
                filtrePerso3 = Color.White;
                muz.Chargement(10, 0, 0, effetSon);
            }
            else if (Avencement == 700)
            {
                filtrePerso3 = Color.Aqua;
                muz.Chargement(10, 0, 0, effetSon);
            }
            else if (Avencement == 705)
            {
                filtrePerso3 = Color.White;
                muz.Chargement(10, 0, 0, effetSon);
            }
            else if (Avencement == 715)
            {
                filtrePerso3 = Color.Aqua;
                muz.Chargement(10, 0, 0, effetSon);
            }
            else if (Avencement == 720)
            {
                filtrePerso3 = Color.White;
                muz.Chargement(10, 0, 0, effetSon);
            }
            else if (Avencement == 722)
            {
                filtrePerso3 = Color.Aqua;
                muz.Chargement(10, 0, 0, effetSon);
            }
            else if (Avencement == 724)
            {
                filtrePerso3 = Color.White;
                muz.Chargement(10, 0, 0, effetSon);
            }
            else if (Avencement == 725)
            {
                filtrePerso3 = Color.Aqua;
                muz.Chargement(10, 0, 0, effetSon);
            }
            else if (Avencement == 726)
            {
                filtrePerso3 = Color.White;
                muz.Chargement(10, 0, 0, effetSon);
            }
            else if (Avencement == 727)
            {
                filtrePerso3 = Color.Aqua;
                muz.Chargement(10, 0, 0, effetSon);
            }
            else if (Avencement == 728)
            {
                filtrePerso3 = Color.White;
                muz.Chargement(9, 0, 0, effetSon);
            }
            else if (Avencement < 900) etat = 0;           
            else if (Avencement == 900) etat = 3;
            else if (Avencement < 1200) etat = 0;            
            else if (Avencement == 1200) etat = 4;
            else if (Avencement < 1530) etat = 0;
            else if (Avencement == 1530) etat = 5;
            else if (Avencement < 1900) etat = 0;
            else if (Avencement < 1962)
            {
                DeplacemntPerso(1, 3);
                DeplacemntPerso(3, 3);
            }
            else if (Avencement < 1982)
            {
                DeplacemntPerso(1, 4);
                DeplacemntPerso(3, 3);
            }
            else if (Avencement < 2027)
            {
                DeplacemntPerso(1, 4);
                DeplacemntPerso(3, 4);
            }
            else if (Avencement < 2047)
            {
                DeplacemntPerso(1, 1);
                DeplacemntPerso(3, 4);
            }
            else if (Avencement < 2060)
            {
                // From tick 2047 the waiting second character walks up 58 ticks (Y 256 to 140),
                // left 32 ticks (X 112 to 48) and up until tick 2221. In this scene the third
                // character's second left turn starts on 2082, two ticks later than in the
                // one-companion scene.
                DeplacemntPerso(1, 1);
                DeplacemntPerso(3, 1);
                DeplacemntPerso(2, 1);
            }
            else if (Avencement < 2080)
            {
                DeplacemntPerso(1, 4);
                DeplacemntPerso(3, 1);
                DeplacemntPerso(2, 1);
            }
            else if (Avencement < 2082)
            {
                DeplacemntPerso(1, 4);
                DeplacemntPerso(3, 1);
                DeplacemntPerso(2, 1);
            }
            else if (Avencement < 2092)
            {
                DeplacemntPerso(1, 4);
                DeplacemntPerso(3, 4);
                DeplacemntPerso(2, 1);
            }
            else if (Avencement < 2105)
            {
                DeplacemntPerso(1, 1);
                DeplacemntPerso(3, 4);
                DeplacemntPerso(2, 1);
            }
            else if (Avencement < 2114)
            {
                DeplacemntPerso(1, 1);
                DeplacemntPerso(3, 4);
                DeplacemntPerso(2, 4);
            }
            else if (Avencement < 2137)
            {
                DeplacemntPerso(1, 1);
                DeplacemntPerso(3, 1);
                DeplacemntPerso(2, 4);
            }
            else if (Avencement < 2182)
            {
                DeplacemntPerso(1, 1);
                DeplacemntPerso(3, 1);
                DeplacemntPerso(2, 1);
            }
            else if (Avencement < 2202)
            {
                DeplacemntPerso(3, 1);
                DeplacemntPerso(2, 1);
            }
            else if (Avencement < 2222) DeplacemntPerso(2, 1);
            else if (Avencement < 2277) Eclerement(255 - (Avencement - 2226) * 5);
            else etat = -1;
            return etat;
        }

        /// <summary>
        /// Moves character NbrPerso (1 to 3) by VITESSE pixels: 1 up (Y decreases), 2 right, 3
        /// down, 4 left. A direction outside 1 to 4 still updates facing and walk cycle but leaves
        /// the position, and any other NbrPerso changes nothing.
        /// </summary>
        void DeplacemntPerso(int NbrPerso, int direction)
        {
            switch(NbrPerso)
            {
                case 1:
                    VuePerso1 = direction;
                    animePerso1 = CalculAnim(animePerso1);
                    switch(direction)
                    {
                        case 1: Yperso1-=VITESSE; break;
                        case 2: Xperso1+=VITESSE; break;
                        case 3: Yperso1+=VITESSE; break;
                        case 4: Xperso1-=VITESSE; break;
                    }
                    break;

                case 2:
                    VuePerso2 = direction;
                    animePerso2 = CalculAnim(animePerso2);
                    switch (direction)
                    {
                        case 1: Yperso2 -= VITESSE; break;
                        case 2: Xperso2 += VITESSE; break;
                        case 3: Yperso2 += VITESSE; break;
                        case 4: Xperso2 -= VITESSE; break;
                    }
                    break;

                case 3:
                    VuePerso3 = direction;
                    animePerso3 = CalculAnim(animePerso3);
                    switch (direction)
                    {
                        case 1: Yperso3 -= VITESSE; break;
                        case 2: Xperso3 += VITESSE; break;
                        case 3: Yperso3 += VITESSE; break;
                        case 4: Xperso3 -= VITESSE; break;
                    }
                    break;
            }
        }
        /// <summary>
        /// Clamps the level to 0 to 255 and sets an opaque grey tint; sprite colours are multiplied
        /// by it, so 0 blacks the picture out and 255 shows it unchanged. Scripts rely on the clamp
        /// when their fade formulas overshoot.
        /// </summary>
        void Eclerement(int valeur)
        {
            if (valeur < 0) valeur = 0;
            if (valeur > 255) valeur = 255;
            filtreFont = new Color(valeur, valeur, valeur);
        }
        /// <summary>
        /// Advances the walk counter and wraps 32 back to 0, keeping it within 0 to 31.
        /// </summary>
        int CalculAnim(int animation)
        {
            animation++;
            if (animation > 31) animation -= 32;
            return animation;
        }
        /// <summary>
        /// Each ID owns a 96 by 128 block, ten blocks per sheet row, holding 3 frame columns by 4
        /// facing rows of 32-pixel cells. For example ID 13 facing left in column 2 reads from x 2
        /// × 32 + 3 × 96 = 352 and y 1 × 128 + 1 × 32 = 160.
        /// </summary>
        void DrawPerso(int TypePerso, int xperso, int yperso, int vueperso, int animation, SpriteBatch spriteBatch)
        {
            // The walk counter picks the frame in 8-tick quarters: 0 to 7 and 16 to 23 give column
            // 1, 8 to 15 column 0 and 24 to 31 column 2, so one cycle shows 1, 0, 1, 2.
            int anime=1, tailleY=0;
            if (7 < animation && animation < 16) anime = 0;
            if (animation < 8 || (15 < animation && animation < 24)) anime = 1;
            if (23 < animation) anime = 2; 
            // Facing picks the row: down 0, left 1, right 2, up 3.
            switch(vueperso)
            {
                case 1: tailleY = 3; break;
                case 2: tailleY = 2; break;
                case 3: tailleY = 0; break;
                case 4: tailleY = 1; break;
            }

            // The character whose ID equals IDperso3 keeps its own tint only while filtreFont is
            // exactly the 250 grey that fade-ins end on. Otherwise each channel takes the lower of
            // its tint and the scene tint, with the scene's alpha, so aqua still darkens during
            // fades. A grey of 100 turns aqua (0, 255, 255) into (0, 100, 100).
            if (TypePerso == IDperso3)
            {
                if (filtreFont == new Color(250, 250, 250,255)) spriteBatch.Draw(perso, new Vector2(xperso, yperso-3), new Rectangle(anime * 32 + ((TypePerso % 10) * 96), (TypePerso / 10) * 128 + (tailleY * 32), 32, 32), filtrePerso3);
                else { Color fff = new Color(Math.Min(filtrePerso3.R, filtreFont.R), Math.Min(filtrePerso3.G, filtreFont.G), Math.Min(filtrePerso3.B, filtreFont.B), filtreFont.A); spriteBatch.Draw(perso, new Vector2(xperso, yperso-3), new Rectangle(anime * 32 + ((TypePerso % 10) * 96), (TypePerso / 10) * 128 + (tailleY * 32), 32, 32), fff); }
            }
            else spriteBatch.Draw(perso, new Vector2(xperso, yperso-3), new Rectangle(anime * 32 + ((TypePerso % 10) * 96), (TypePerso / 10) * 128 + (tailleY * 32), 32, 32), filtreFont);
        }
        /// <summary>
        /// The background is drawn first, then characters 1, 2 and 3 in that order, so the third
        /// covers the others where they overlap.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(fond, new Vector2(0, 0), filtreFont);
            if (IDperso1 != -1) DrawPerso(IDperso1, Xperso1, Yperso1, VuePerso1, animePerso1, spriteBatch);
            if(IDperso2 != -1) DrawPerso(IDperso2, Xperso2, Yperso2, VuePerso2, animePerso2, spriteBatch);
            if (IDperso3 != -1) DrawPerso(IDperso3, Xperso3, Yperso3, VuePerso3, animePerso3, spriteBatch);
        }
    }
}
