/*
 * Starts games through the main menu chain: the name is typed with real key presses and every
 * other choice goes through Partie.Choisir. Each test then checks the loaded map texture, starting
 * cells, lives, character types and mode flags. The two-player tests check that the window widens
 * to 642 pixels and that stepping back keeps each player's earlier choices. The free and challenge
 * tests set MondeMax before choosing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BomberMaze.Tests
{
    /// <summary>
    /// Starting a game from the main menu: story, two players, free mode and challenge.
    /// </summary>
    public class PartieTests
    {
        static string Carte(Terrain terrain) => Partie.Champ<Texture2D>(terrain, "TextureLvl").Name;

        /// <summary>
        /// Holds the letter for one frame, then releases every key for one frame, so each call
        /// types one letter: T then O yields the name "To".
        /// </summary>
        static void TaperLettre(Partie partie, Keys lettre)
        {
            Partie.Touches(lettre);
            partie.Images(1);
            Partie.Touches();
            partie.Images(1);
        }

        [Fact]
        public void UneHistoireSoloCommenceAuMonde1Niveau1()
        {
            using (var partie = new Partie())
            {
                partie.Choisir(3, 1);
                Assert.Equal(9, partie.Menu.type);
                TaperLettre(partie, Keys.T);
                TaperLettre(partie, Keys.O);
                Assert.Equal("To", partie.Terrain.perso1.Name);
                partie.Choisir(9, 1);
                Assert.Equal(22, partie.Menu.type);
                partie.Choisir(22, 2);
                Assert.Equal(10, partie.Menu.type);
                partie.Choisir(10, 1);
                Assert.Equal(12, partie.Menu.type);
                partie.Choisir(12, 1);
                Assert.Equal(5, partie.Menu.type);
                partie.Choisir(5, 2);
                Assert.Equal(32, partie.Menu.type);
                partie.Choisir(32, 1);
                Assert.Equal(15, partie.Menu.type);
                partie.Choisir(15, 1);

                Terrain terrain = partie.Terrain;
                Assert.False(partie.MenuOn);
                // Nothing in this test turns the cinematics off, and the intro is expected to be
                // running once GO is confirmed.
                Assert.True(terrain.CinematiqueEncour);
                Assert.Equal("Lvl/Monde1/Lvl00", Carte(terrain));
                Assert.Equal(1, terrain.perso1.TypePerso);
                // Entry 2 of menu 5 gave TypePerso 1, and the player starts in cell (1,1), which
                // is pixel (32, 32).
                Assert.Equal(new Point(32, 32), new Point(terrain.perso1.Xpos, terrain.perso1.Ypos));
                // Difficulty 2 on world 1 level 1: 8 monsters, each on a white floor cell.
                Assert.Equal(8, terrain.MonstreEnVie);
                Color[] carte = Partie.Champ<Color[]>(terrain, "ImageLvl");
                foreach (Monstre monstre in Partie.Champ<Monstre[]>(terrain, "monstres"))
                    Assert.Equal(Color.White, carte[monstre.Xpos / 32 + monstre.Ypos / 32 * 21]);
            }
        }

        [Fact]
        public void ADeuxLaFenetreSElargitEtChaqueJoueurASonDepart()
        {
            using (var partie = new Partie())
            {
                partie.Terrain.global.CinIntro = false;
                partie.Terrain.global.CinOpen = false;
                partie.VersLeMode(difficulte: 3);
                partie.Choisir(10, 1);
                partie.Choisir(12, 2);
                // Choosing two players on menu 12 already widens the back buffer to 642 pixels,
                // before any character is picked.
                Assert.Equal(642, partie.Jeu.GraphicsDevice.PresentationParameters.BackBufferWidth);
                partie.Choisir(5, 1);
                Assert.Equal(2, partie.Menu.joueur);
                // After player 1's pick, the same menu 5 serves player 2. Their entries 1 and 2
                // give types 0 and 1.
                partie.Choisir(5, 2);
                partie.Choisir(32, 1);
                // The first class confirm stays on menu 32 for the second player.
                Assert.Equal(32, partie.Menu.type);
                partie.Choisir(32, 1);
                partie.Choisir(15, 1);

                Terrain terrain = partie.Terrain;
                Assert.True(terrain.Mode2Gamer);
                Assert.Equal(new Point(0, 1), new Point(terrain.perso1.TypePerso, terrain.perso2.TypePerso));
                Assert.Equal(new Point(32, 32), new Point(terrain.perso1.Xpos, terrain.perso1.Ypos));
                // Player 2 starts on cell (19,19), which is pixel 19 × 32 = 608 on each axis.
                Assert.Equal(new Point(19 * 32, 19 * 32), new Point(terrain.perso2.Xpos, terrain.perso2.Ypos));
                // On Easy both players start with 4 + 2 lives.
                Assert.Equal(new Point(6, 6), new Point(terrain.perso1.vie, terrain.perso2.vie));
                partie.Images(2);

                // The duo shares one score, even once player 2 is out, so its save is kept.
                terrain.perso2.Mort = true;
                terrain.perso1.score = 500;
                partie.Images(1);
                Assert.Equal(500, terrain.perso2.score);
            }
        }

        [Fact]
        public void ADeuxLesRetoursEnArriereGardentLesChoixDeChaqueJoueur()
        {
            using (var partie = new Partie())
            {
                Terrain terrain = partie.Terrain;
                partie.VersLeMode();
                partie.Choisir(10, 1);
                partie.Choisir(12, 2);
                partie.Choisir(5, 1);

                // W on player 2's screen opens the biography, and Escape comes back to player 2.
                Partie.Touches(Keys.W);
                partie.Images(20);
                Partie.Touches(Keys.Escape);
                partie.Images(20);
                Partie.Touches();
                Assert.Equal(new Point(5, 2), new Point(partie.Menu.type, partie.Menu.joueur));
                // Player 2 then takes entry 3, type 2, while player 1 keeps type 0.
                partie.Choisir(5, 3);
                Assert.Equal(new Point(0, 2), new Point(terrain.perso1.TypePerso, terrain.perso2.TypePerso));

                // Escape from GO goes back to player 1's class, then to player 2's.
                partie.Choisir(32, 1);
                partie.Choisir(32, 1);
                // After two class confirms reach GO, -1 steps back. Entry 2 on the class menu then
                // sets perso1.Classe to 1 and moves to player 2's class.
                partie.Choisir(15, -1);
                partie.Choisir(32, 2);
                Assert.Equal(new Point(32, 2), new Point(partie.Menu.type, partie.Menu.joueur));
                Assert.Equal(1, terrain.perso1.Classe);

                // Escape from player 1's class goes back to player 1's character.
                partie.Choisir(32, -1);
                partie.Choisir(32, -1);
                // After two steps back, player 1 picks entry 4, type 3, and the menu moves to
                // player 2 with type 2 still kept.
                partie.Choisir(5, 4);
                Assert.Equal(new Point(5, 2), new Point(partie.Menu.type, partie.Menu.joueur));
                Assert.Equal(new Point(3, 2), new Point(terrain.perso1.TypePerso, terrain.perso2.TypePerso));
            }
        }

        [Fact]
        public void ADeuxSurLeDernierPersonnageLeJoueur2PrendLePremier()
        {
            using (var partie = new Partie())
            {
                partie.Terrain.global.MondeMax = 20;
                partie.Terrain.global.CinIntro = false;
                partie.VersLeMode();
                partie.Choisir(10, 1);
                partie.Choisir(12, 2);
                // Both players pick entry 22: player 1 gets type 21, and player 2, asking for the
                // same last character, is given type 0.
                partie.Choisir(5, 22);
                partie.Choisir(5, 22);
                partie.Choisir(32, 1);
                partie.Choisir(32, 1);
                partie.Choisir(15, 1);

                Assert.Equal(21, partie.Terrain.perso1.TypePerso);
                Assert.Equal(0, partie.Terrain.perso2.TypePerso);
                partie.Images(2);
            }
        }

        [Fact]
        public void EnModeLibreLeMondeChoisiEstCeluiQuiSeCharge()
        {
            using (var partie = new Partie())
            {
                partie.Terrain.global.MondeMax = 5;
                partie.VersLeMode();
                partie.Choisir(10, 2);
                Assert.Equal(11, partie.Menu.type);
                // Valider confirms through the frame loop instead of calling ActionMenu. Entry 4
                // loads world index 3, whose map path says Monde4, one above the index.
                partie.Valider(4);
                Assert.Equal(12, partie.Menu.type);
                partie.Choisir(12, 1);
                partie.Choisir(5, 1);
                partie.Choisir(32, 1);
                partie.Choisir(15, 1);

                Assert.Equal(3, partie.Terrain.Monde);
                Assert.True(partie.Terrain.perso1.modeFun);
                Assert.False(partie.Terrain.CinematiqueEncour);
                Assert.Equal("Lvl/Monde4/Lvl30", Carte(partie.Terrain));
            }
        }

        [Fact]
        public void LeDefiEstUnDuelDansUneAreneSansMonstre()
        {
            using (var partie = new Partie())
            {
                partie.Terrain.global.MondeMax = 20;
                partie.VersLeMode();
                // Entry 3 of mode menu 10 skips players menu 12 and goes straight to character
                // menu 5, already 642 pixels wide.
                partie.Choisir(10, 3);
                Assert.Equal(5, partie.Menu.type);
                Assert.Equal(642, partie.Jeu.GraphicsDevice.PresentationParameters.BackBufferWidth);
                partie.Choisir(5, 1);
                partie.Choisir(5, 2);
                partie.Choisir(32, 1);
                partie.Choisir(32, 1);
                partie.Choisir(15, 1);

                Terrain terrain = partie.Terrain;
                Assert.True(terrain.modeDefi && terrain.Mode2Gamer);
                Assert.StartsWith("Lvl/ModeDefi/LvlD", Carte(terrain));
                Assert.Equal(0, terrain.MonstreEnVie);
                Assert.False(terrain.CinematiqueEncour);

                // With every world done, each arena still takes one of the twenty worlds' tiles.
                for (int i = 0; i < 100; i++)
                {
                    // NouveauNiveau is called directly with no menu in between. After each call
                    // Monde must stay within 0 to 19 and player 1 must not be dead.
                    terrain.NouveauNiveau();
                    Assert.InRange(terrain.Monde, 0, 19);
                    Assert.False(terrain.perso1.Mort);
                }
            }
        }
    }
}
