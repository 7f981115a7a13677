/*
 * Ends levels by setting NewLvl and running one frame, then follows the level-end menu, the
 * world-end menu and its character change, checking level, world, MondeMax and crystals. The
 * second and third tests open the character menus straight from a new game, without finishing a
 * level.
 */
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace BomberMaze.Tests
{
    /// <summary>
    /// Level and world ends, and the change of character that a world end offers.
    /// </summary>
    public class NiveauTests
    {
        /// <summary>
        /// Clears the level the way reaching the open exit does, and lets Update open the menu.
        /// </summary>
        static void FinirNiveau(Partie partie)
        {
            partie.Terrain.NewLvl = true;
            partie.Images(1);
        }

        [Fact]
        public void UnNiveauFiniMeneAuSuivantEtUnMondeFiniDebloqueLeSuivant()
        {
            using (var partie = new Partie())
            {
                partie.NouvellePartieSolo();
                Terrain terrain = partie.Terrain;
                terrain.global.CinMonde = false;
                FinirNiveau(partie);
                Assert.Equal(1, partie.Menu.type);
                partie.Choisir(1, 1);
                Assert.Equal(1, terrain.Lvl);
                // Lvl 1 loads map Lvl01 of world 1, because maps are numbered from 00, as Lvl00 is
                // for level 0.
                Assert.Equal("Lvl/Monde1/Lvl01", Partie.Champ<Texture2D>(terrain, "TextureLvl").Name);

                // With Lvl set to 3, the next finish ends the world: menu 16 opens and MondeMax
                // rises to 1.
                terrain.Lvl = 3;
                FinirNiveau(partie);
                Assert.Equal(16, partie.Menu.type);
                Assert.Equal(1, partie.Menu.Information[0, 0]);
                Assert.Equal(1, terrain.global.MondeMax);

                // Change character: 10 crystals for an unlocked one.
                terrain.perso1.SuperPouvoir = 12;
                partie.Choisir(16, 2);
                Assert.Equal(18, partie.Menu.type);
                // Entry 3 picks character type 2, one below the entry, and takes 10 of the 12
                // crystals, leaving 2.
                partie.Choisir(18, 3);
                Assert.Equal(2, terrain.perso1.TypePerso);
                Assert.Equal(2, terrain.perso1.SuperPouvoir);
                Assert.Equal(16, partie.Menu.type);

                partie.Choisir(16, 1);
                // Continuing from 16 and then confirming 1 starts world index 1 at level 0.
                partie.Choisir(1, 1);
                Assert.Equal(1, terrain.Monde);
                Assert.Equal(0, terrain.Lvl);
            }
        }

        [Fact]
        public void GarderSonPersonnageNeCouteRien()
        {
            using (var partie = new Partie())
            {
                partie.NouvellePartieSolo();
                Terrain terrain = partie.Terrain;
                terrain.perso1.SuperPouvoir = 12;
                partie.Choisir(16, 2);
                // Entry TypePerso + 1 is the character already held, so no crystal is taken.
                partie.Choisir(18, terrain.perso1.TypePerso + 1);
                Assert.Equal(16, partie.Menu.type);
                Assert.Equal(12, terrain.perso1.SuperPouvoir);

                // Two players, too few crystals: keeping player 1's goes on to player 2's.
                terrain.Mode2Gamer = true;
                terrain.perso1.SuperPouvoir = 5;
                partie.Choisir(16, 2);
                partie.Choisir(18, terrain.perso1.TypePerso + 1);
                // With 5 crystals, fewer than the 10 a change costs, the menu moves on to menu 19
                // and keeps all 5.
                Assert.Equal(19, partie.Menu.type);
                Assert.Equal(5, terrain.perso1.SuperPouvoir);
            }
        }

        [Fact]
        public void RevenirDuJoueur2SurligneLePersonnageDuJoueur1()
        {
            using (var partie = new Partie())
            {
                partie.NouvellePartieSolo();
                Terrain terrain = partie.Terrain;
                terrain.Mode2Gamer = true;
                terrain.perso1.TypePerso = 0;
                partie.Choisir(16, 2);
                partie.Choisir(18, 1);
                Assert.Equal(19, partie.Menu.type);
                partie.Choisir(19, -1);
                Assert.Equal(18, partie.Menu.type);
                // Going back with -1 reopens menu 18 on entry 1, which is perso1's type 0 plus
                // one.
                Assert.Equal(1, partie.Menu.selection);
            }
        }
    }
}
