/*
 * Places a bonus on a 32-pixel grid cell and draws it from a sprite sheet, with a shine animation
 * laid over it. ChargementBonus must run before DrawBonus so that both textures are loaded.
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
    class Bonus
    {
        public int XBonus, YBonus;

        Texture2D ImageBonus, ImageAnime;

        public int Type, Animation;


        public Bonus(int XBonus, int YBonus, int type)
        {
            this.XBonus = XBonus;this.YBonus = YBonus;
            Type = type;
            Animation = 0;
        }

        public void ChargementBonus(ContentManager Content)
        {
            ImageBonus = Content.Load<Texture2D>("Global/Bonus");
            ImageAnime = Content.Load<Texture2D>("Global/AnimeBonus");
        }

        public void DrawBonus(SpriteBatch spriteBatch, int XEcran, int YEcran)
        {
            Animation++;
            Animation %= 140;
            // The ones digit of Type picks the column and the tens digit picks the row, so type 13
            // reads the tile at (96, 32).
            spriteBatch.Draw(ImageBonus, new Vector2(XBonus * 32 - XEcran, YBonus * 32 - YEcran), new Rectangle((Type%10) * 32, (Type/10) * 32, 32, 32), Color.White);
            // Animation cycles through 0-139, one step per draw. During the first 48 steps it
            // overlays frame X = 32 + (Animation/2)*32, so step 47 reads X 768. Types 12, 13 and
            // 14 get no overlay.
            if(Animation < 48 && Type != 12 && Type != 13&& Type != 14)
                spriteBatch.Draw(ImageAnime, new Vector2(XBonus * 32 - XEcran, YBonus * 32 - YEcran), new Rectangle(32 + Animation / 2 * 32, 0, 32, 32), Color.White);
            
        }

    }
}
