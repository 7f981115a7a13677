/*
 * Draws a short green text that rises one pixel per update from its world position. UpDate reports
 * when the lifetime has passed, so the owner knows to drop it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BomberMaze
{
    class TexteAnime
    {
        int posX, posY,tempsAnime,tempsMax;
        SpriteFont police;
        string texte;

        public TexteAnime(int posx, int posy, string txt,ContentManager content, int temps = 60)
        {
            texte = txt;
            posX = posx; posY = posy; tempsMax = temps;
            tempsAnime = 0;
            police = content.Load<SpriteFont>("Global/PetitePolice");
        }

        public bool UpDate()
        {
            tempsAnime++;
            // Returns true once tempsAnime exceeds tempsMax; with the default of 60, the 61st call
            // is the first to return true.
            if (tempsAnime > tempsMax)
                return true;
            else
                return false;
        }

        public void Draw(int XEcran, int YEcran, SpriteBatch spriteBatch)
        {
            spriteBatch.DrawString(police, texte, new Vector2(posX-XEcran,posY-YEcran-tempsAnime), new Color(0,240,0));
        }


    }
}
