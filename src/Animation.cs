using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BomberMaze
{
    /// <summary>
    /// Frame-by-frame explosion drawn from one sprite sheet; the animation advances one tick per
    /// Draw call.
    /// </summary>
    class Animation
    {
        private int TempsMax;   // temps totale de l'animation.
        private int FramePause; // delais entre chaque image d'animation.
        private int Taille;     // taille d'une image de l'animation.
        private int NbrX;       // nombre d'image a l'horizontal d'un tiseau. Utilisé pour la disposition alignée.

        public int Disposition;      // 1er disposition: image alignée les une a l'ailes des autres sur plusieurs lignes.
        // 2eme disposition: une image sur chaque ligne et colone de position égale.

        public int Type;    // 1- bombe explosé a monté. 2- bombe explosé normal.

        public int Temps;   // temps restant avant la fin de l'adimation.
        public int Xpos;    // position x.
        public int Ypos;    // position y.
        private Rectangle ZoneDraw;

        private Texture2D image;
        /// <summary>
        /// Only Type 1 and 2 set the sheet layout. Any other Type leaves Taille, FramePause and
        /// NbrX at 0.
        /// </summary>
        public Animation(int x, int y, int Type, Texture2D image)
        {
            this.Type = Type;
            this.Xpos = x;
            this.Ypos = y;
            this.image = image;
            switch (Type)
            {
                // 90 ticks at 5 ticks per frame gives 18 frames of 144 px, 5 per row, so the sheet
                // spans 4 rows.
                case 1:
                    Taille=144;
                    TempsMax = 90;
                    FramePause = 5;
                    Disposition = 1;
                    NbrX = 5;
                    break;

                // 50 ticks at 5 ticks per frame gives 10 frames of 64 px, all on one row.
                case 2:
                    Taille = 64;
                    TempsMax = 50;
                    FramePause = 5;
                    Disposition = 1;
                    NbrX = 10;
                    break;
            }
            // Temps counts down from TempsMax. The caller can read it to know when the animation
            // is over.
            Temps = TempsMax;
        }
        void Update()
        {
            // Temps stops at 0 and never goes negative, so the last frame keeps being drawn until
            // the caller drops the animation.
            if (Temps > 0) Temps--;
        }
        Rectangle ZoneAnimation()
        {
            // The elapsed ticks give the frame index, which is then split into a column and a row.
            // For example, Type 1 with Temps 80 has 10 elapsed ticks, so frame 2, so x = 288 and y
            // = 0. At Temps 0 the index would be the frame count, so it stays on the last frame.
            int frame = Math.Min((TempsMax - Temps) / FramePause, TempsMax / FramePause - 1);
            int x = (frame % NbrX) * Taille;
            int y = (frame / NbrX) * Taille;
            return new Rectangle(x, y, Taille, Taille);
        }
        public void Draw(SpriteBatch spriteBatch, int decalageX, int decalageY)
        {
            // Update runs before the source rectangle is computed, so the first drawn frame
            // already has one elapsed tick. That is still frame 0.
            Update();
            ZoneDraw = ZoneAnimation();
            spriteBatch.Draw(image, new Vector2(Xpos + decalageX, Ypos + decalageY), ZoneDraw, Color.White);
        }
    }
}
