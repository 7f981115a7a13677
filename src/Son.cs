/*
 * Loads and plays a game's background music and sound effects through a content manager.
 * Chargement maps a numeric type to an asset: codes 0 to 2 replace the background Song (code 1
 * picks it from world and level through ChargeMuz), and codes 3 to 15 load a SoundEffect and play
 * it at once when sound is on. Musique must follow a Song load to start it looping. Music volume
 * is held by MediaPlayer itself. Effect volume sits in volumeson, which starts at 0 until
 * VolumeSon sets it.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;

namespace BomberMaze
{
    class Son
    {
        public Song muz;//musique de fond
        public SoundEffectInstance EffetSonore;//son d'effet spécial
        public SoundEffect muzeffect;
        private float volumeson;
        /// <summary>
        /// Kept from the constructor so that Chargement can load assets without being passed the
        /// manager on each call.
        /// </summary>
        private ContentManager content;
        /// <summary>
        /// Ce constructeur garde le gestionnaire de contenu pour charger les musiques
        /// </summary>
        public Son(ContentManager content)
        {
            this.content = content;
        }

        private void ChargeMuz(int monde, int lvl, ContentManager content)
        {
            // Odd worlds use tracks Zone5 to Zone8 and have a level 4 case. Even worlds use Zone1
            // to Zone4 and have no level 4 case, so there muz keeps whatever Song it already held.
            // For example, monde 3 with lvl 1 loads Zone6.
            if (monde % 2 == 1)
            {
                switch (lvl)
                {
                    case 0:
                        muz = content.Load<Song>("Son/Musique/Zone5");
                        break;
                    case 1:
                        muz = content.Load<Song>("Son/Musique/Zone6");
                        break;
                    case 2:
                        muz = content.Load<Song>("Son/Musique/Zone7");
                        break;
                    case 3:
                        muz = content.Load<Song>("Son/Musique/Zone8");
                        break;
                    case 4:
                        // Only world 19 gets the Boss track on level 4. Any other odd world, such
                        // as 7, gets Special.
                        if (monde == 19)
                            muz = content.Load<Song>("Son/Musique/Boss");
                        else
                            muz = content.Load<Song>("Son/Musique/Special");
                        break;
                }
            }
            else
            {
                switch (lvl)
                {
                    case 0:
                        muz = content.Load<Song>("Son/Musique/Zone1");
                        break;
                    case 1:
                        muz = content.Load<Song>("Son/Musique/Zone2");
                        break;
                    case 2:
                        muz = content.Load<Song>("Son/Musique/Zone3");
                        break;
                    case 3:
                        muz = content.Load<Song>("Son/Musique/Zone4");
                        break;
                }
            }
        }
        /// <summary>
        /// SonOn only decides whether an effect plays. Music codes 0 to 2 just load the Song and
        /// need a later call to Musique.
        /// </summary>
        public void Chargement(int type, int monde, int lvl, bool SonOn)
        {
            switch (type)
            {
                case 0:
                    muz = content.Load<Song>("Son/Musique/Zone6");
                    break;

                case 1:
                    ChargeMuz(monde, lvl, content);
                    break;

                case 2:
                    muz = content.Load<Song>("Son/Musique/Menu");
                    break;

                case 3:
                    muzeffect = content.Load<SoundEffect>("Son/Effet/Fire");
                    break;

                case 4:
                    muzeffect = content.Load<SoundEffect>("Son/Effet/Bonus");
                    break;

                case 5:
                    muzeffect = content.Load<SoundEffect>("Son/Effet/GameOver");
                    break;

                case 6:
                    muzeffect = content.Load<SoundEffect>("Son/Effet/LoadSave");
                    break;

                case 7:
                    muzeffect = content.Load<SoundEffect>("Son/Effet/PersoTouche");
                    break;

                case 8:
                    muzeffect = content.Load<SoundEffect>("Son/Effet/Valider");
                    break;

                case 9:
                    muzeffect = content.Load<SoundEffect>("Son/Effet/MortMonstre");
                    break;

                case 10:
                    muzeffect = content.Load<SoundEffect>("Son/Effet/Item");
                    break;

                case 11:
                    muzeffect = content.Load<SoundEffect>("Son/Effet/PlusDeVie");
                    break;

                case 12:
                    muzeffect = content.Load<SoundEffect>("Son/Effet/CristalComplet");
                    break;

                case 13:
                    muzeffect = content.Load<SoundEffect>("Son/Effet/Tramblard");
                    break;

                case 14:
                    muzeffect = content.Load<SoundEffect>("Son/Effet/VieReel");
                    break;

                case 15:
                    muzeffect = content.Load<SoundEffect>("Son/Effet/Pouvoir");
                    break;
            }
            // Codes 0 to 2 only touch muz, so they never reach this block. A code above 15 matches
            // no case and plays whatever muzeffect was loaded before.
            if (type > 2 & SonOn)
            {
                // A new instance is made on every call, so several effects can sound at once. Each
                // one takes the current volumeson.
                EffetSonore = muzeffect.CreateInstance();
                EffetSonore.Volume = volumeson;
                EffetSonore.Play();
            }
        }

        /// <summary>
        /// Permet le déclanchement de la musique de fond.
        /// </summary>
        public void Musique()
        {
            // Starts the Song held in muz, replacing whatever MediaPlayer was playing, and keeps
            // repeating it.
            MediaPlayer.Play(muz);
            MediaPlayer.IsRepeating = true;
        }
        /// <summary>
        /// Réglage du volume de la musique
        /// </summary>
        /// <param name="valeur">de O à 100</param>
        public void VolumeMusique(int valeur) {
            // Values above 100 wrap around, so 150 becomes 49, while 100 stays 100.
            valeur %= 101;
            MediaPlayer.Pause();
            MediaPlayer.Volume = ((float)valeur) / 100;
            MediaPlayer.Resume();

        }
        /// <summary>
        /// Réglage du volume du son simultané
        /// </summary>
        /// <param name="valeur">de 0 à 100</param>
        public void VolumeSon(int valeur)
        {
            // Uses the same wrapping as the music volume. The new value only affects effects
            // started afterwards, not instances already playing.
            valeur %= 101;
            volumeson = ((float)valeur) / 100;
        }
        public int GetVolumeMusique()
        {
            // Rounded, since a volume such as 0.53 is stored slightly under a whole percent.
            return (int)System.Math.Round(MediaPlayer.Volume * 100);
        }
        public int GetVolumeSon()
        {
            // Truncates instead of rounding, unlike GetVolumeMusique.
            return (int)(volumeson * 100);
        }
        /// <summary>
        /// Permet d'arreter la musique.
        /// </summary>
        public void StopMuz()
        {
            // Stops only the background music. A SoundEffectInstance started by Chargement keeps
            // playing.
            MediaPlayer.Stop();
        }
    }
}
