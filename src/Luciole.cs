/*
 * A player-owned sprite that moves by its public direction (Vx, Vy) times 3 on each Deplacement
 * call and draws a three-frame loop. The owner sets the direction and uses TempsAventDetection;
 * both start at zero here.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BomberMaze
{
    class Luciole
    {
        Texture2D imageLuciole;
        public double x, y, Vx, Vy;const int VITESSE = 3;
        public int animation, TempsAventDetection, joueur;

        public Luciole(int x,int y,int joueur,ContentManager content)
        {
            imageLuciole = content.Load<Texture2D>("Pouvoirs/AnimeLuciole");
            this.x = x;this.y = y; this.joueur = joueur;
            animation = 0;TempsAventDetection = 0;
        }

        public void Deplacement()
        {
            x += Vx * VITESSE; y += Vy * VITESSE;
        }

        public void Draw(SpriteBatch spriteBatch, int decalageX, int decalageY)
        {
            // animation cycles through 0-14, and each 32-pixel frame lasts five calls: 0-4 read X
            // 0, 5-9 read X 32 and 10-14 read X 64.
            animation++;
            animation %= 15;
            spriteBatch.Draw(imageLuciole, new Vector2((int)x - decalageX, (int)y - decalageY), new Rectangle(animation / 5 * 32, 0, 32, 32), Color.White);
        }
    }
}
