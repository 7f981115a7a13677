/*
 * Holds one flame tile's grid position, sprite frame, lifetime counter and attack boost, and draws
 * it from a shared flame sprite sheet after its texture is loaded.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BomberMaze
{
    class Flamme
    {
        public int x;
        public int y;
        public int idImage;
        public int Temps;
        public double bostAtk;
        public bool NoDegat;

        Texture2D ImageFlamme;
        int type;

        public Flamme(int x, int y, int id, int typePerso, double bostAtk)
        {
            this.x = x;
            this.y = y;
            this.bostAtk = bostAtk;
            // The character's affinity picks the sprite-sheet row, and affinity 5 reuses row 0.
            type = Principal.ListeAffinitePerso[typePerso];
            if (type == 5) type = 0;
            idImage = id;
            Temps = 24;
            NoDegat = false;
        }

        public void ChargementFlamme(ContentManager Content)
        {
            ImageFlamme = Content.Load<Texture2D>("Global/Flamme");
        }

        public void DrawFlamme(SpriteBatch spriteBatch, int XEcran, int YEcran)
        {
            // The tile position times 32 minus the screen offset gives pixels. idImage selects the
            // column, and Temps*10 sets alpha, so the initial 24 gives 240.
            spriteBatch.Draw(ImageFlamme, new Vector2(x * 32 - XEcran, y * 32 - YEcran), new Rectangle(idImage * 32, type*32, 32, 32), new Color(255,255,255,Temps*10));
        }
    }
}
