/*
 * Holds the game's options and progress: sound, display and cinematic toggles, volumes, language,
 * level, experience, score and two 100-entry arrays. Save writes the whole object in one call with
 * a BinaryFormatter.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace BomberMaze
{
    [Serializable]
    class Global
    {
        public bool Musique = true;
        public bool Son = true;
        public bool PlainEcran = false;
        public bool AffichageFPS = true;
        public bool AFFAnimation = true;
        public bool AFFsucces = true;
        public bool AFFLvlMonde = true;
        public bool AFFPouvoir = true;
        public bool AFFBonus = true;

        public int VolumeMusique = 50, VolumeSon = 50, MondeMax, MondeMaxMulti;

        public bool CinIntro = true;
        public bool CinOpen = true;
        public bool CinMonde = true;
        public bool CinFin = true;
        public int LocalLangue = 1, LVL = 1;

        public long EXP = 0, Score;

        public int PC = 0;

        /// <summary>
        /// Langue is static, so serialisation does not store it; only instance fields such as
        /// LocalLangue are saved.
        /// </summary>
        public static int Langue = 1;

        public int[] Classe = new int[100];
        public void Save(BinaryFormatter serializer, FileStream file)
        {
            // Serialize writes every instance field, including both arrays, starting at the
            // stream's current position.
            serializer.Serialize(file, this);
        }

        public long[] ListeSucces = new long[100];

        public Global() { }
    }
}
