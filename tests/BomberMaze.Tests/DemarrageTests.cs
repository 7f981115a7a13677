/*
 * Starts the game from an empty save folder and checks its first frames. It checks how long the
 * opening lasts and that it ignores keys, then that the chosen language is kept when the save is
 * opened again.
 */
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
            // With sansOpening false the opening counter is left alone, so the constructor's
            // single frame is the first of the opening's 300.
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
                // One constructor frame plus 200 leaves the game at frame 201, still inside the
                // opening, so the held Down has not moved the selection. 150 more reach frame 351,
                // past the opening, and the menu then reads it.
                partie.Images(200);
                Assert.NotNull(partie.Lire<Texture2D>("OpeningTitreX1"));
                Assert.Equal(1, partie.Menu.selection);
                partie.Images(150);
                Assert.Equal(2, partie.Menu.selection);
            }
        }

        [Fact]
        public void LAnglaisChoisiChangeTextesEtImagesEtResteApresUnRedemarrage()
        {
            using (var partie = new Partie())
            {
                partie.Choisir(31, 2);
                Assert.Equal(2, Global.Langue);
                Assert.Equal(3, partie.Menu.type);
                Assert.Equal("Menu/EN/Principal/NewGame", Partie.Champ<Texture2D>(partie.Menu, "image2").Name);
                Assert.Equal("Best scores", partie.Lire<DataTexte>("dataTexte").LigneTexte(1, 4, 1));
            }
            // Partie sets Global.Langue to 1 before building the game, so reading 2 here shows the
            // language was read back from the kept Sauvegarde folder.
            using (var partie = new Partie(nouveauProfil: false))
            {
                Assert.Equal(2, Global.Langue);
                // Display options, entry 1, toggles it back.
                partie.Choisir(3, 4);
                partie.Choisir(14, 1);
                partie.Choisir(33, 1);
                Assert.Equal(1, Global.Langue);
                Assert.Equal("Français", partie.Menu.Texte[0]);
                Assert.Equal("Menu/FR/Options/Langue", Partie.Champ<Texture2D>(partie.Menu, "image2").Name);
            }
        }
    }
}
