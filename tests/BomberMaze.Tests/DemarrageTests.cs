using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BomberMaze.Tests
{
    public class DemarrageTests
    {
        [Fact]
        public void LeJeuDemarreSurLOpeningPuisLEcranDesLangues()
        {
            using (var partie = new Partie(sansOpening: false))
            {
                // Initialize: the background demo level, the language menu; LoadContent: the HUD.
                Assert.Equal(31, partie.Menu.type);
                Assert.True(partie.MenuOn);
                Assert.True(partie.Terrain.MonstreEnVie > 0);
                Assert.NotNull(partie.Lire<Texture2D>("Barre"));
                Assert.NotNull(partie.Lire<SpriteFont>("PoliceInfo"));

                // The opening runs 300 frames and ignores the keys meanwhile.
                Partie.Touches(Keys.Down);
                partie.Images(200);
                Assert.NotNull(partie.Lire<Texture2D>("OpeningTitreX1"));
                Assert.Equal(1, partie.Menu.selection);
                partie.Images(150);
                Assert.Equal(2, partie.Menu.selection);
            }
        }
    }
}
