/*
 * Keeps seven score entries as parallel arrays of score, name and TempsDeJeu, where index i
 * belongs to the same entry in all three. Save writes the whole object with a BinaryFormatter.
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
    class SaveBestScore
    {
        public long[] BestScore = new long[7];
        public string[] BestName = new string[7];
        public int[] TempsDeJeu = new int[7];
        public void Save(BinaryFormatter serializer, FileStream file)
        {
            serializer.Serialize(file, this);
        }
    }
}
