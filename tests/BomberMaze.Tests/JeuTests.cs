/*
 * Drives a ready solo game by calling Terrain's update methods directly and reading its private
 * map matrix, monster, bonus and animation arrays through reflection. Each step holds keys with
 * Partie.Touches, calls TouchePerso or an Update method, then releases every key so later calls
 * see none held.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BomberMaze.Tests
{
    /// <summary>
    /// Play on world 1 level 1: the player starts on cell (1,1) of the map.
    /// </summary>
    public class JeuTests
    {
        /// <summary>
        /// The matrix is indexed [x, y] in cells of 32 pixels, as the exit test shows by moving the
        /// player to Xsortie * 32, Ysortie * 32.
        /// </summary>
        static int[,] Matrice(Terrain terrain) => Partie.Champ<int[,]>(terrain, "Matrice");
        static Monstre[] Monstres(Terrain terrain) => Partie.Champ<Monstre[]>(terrain, "monstres");

        [Fact]
        public void UneBombeExploseCasseUnMurEtBlesseUnMonstre()
        {
            using (var partie = new Partie())
            {
                Terrain terrain = partie.NouvellePartieSoloPrete();
                // Cell (2,1) is right of the player's cell (1,1) and is expected to read 0 once
                // the bomb has gone off.
                Matrice(terrain)[2, 1] = 5;
                Monstre monstre = Monstres(terrain)[0];
                // Pixel (32, 64) is cell (1,2), directly below the player, where the test expects
                // the blast to reach.
                monstre.Xpos = 32;
                monstre.Ypos = 64;
                double vie = monstre.VieReel;

                Partie.Touches(Keys.W);
                terrain.TouchePerso(1);
                Partie.Touches();
                Assert.Equal(3, Matrice(terrain)[1, 1]);
                // A hundred bomb updates are taken as enough for the bomb to go off, and
                // UpdateDestruction and UpdateMonstre then clear the cells and hit the monster.
                for (int i = 0; i < 100; i++)
                    terrain.UpdateBombe();
                terrain.UpdateDestruction(terrain.perso1);
                terrain.UpdateMonstre();

                Assert.Equal(0, Matrice(terrain)[1, 1]);
                Assert.Equal(0, Matrice(terrain)[2, 1]);
                // Any of three outcomes passes: the hit may lower the monster's life, kill it, or
                // leave its slot empty.
                Assert.True(monstre.VieReel < vie || monstre.Mort || Monstres(terrain)[0] == null);

                // A monster clone drops its bombs through a Perso of its own: they are counted
                // for neither player.
                terrain.PosserBombe(new Perso { Xpos = 32, Ypos = 32, puissance = 2 });
                for (int i = 0; i < 100; i++)
                    terrain.UpdateBombe();
                Assert.Equal(0, Matrice(terrain)[1, 1]);
                Assert.Equal(0, terrain.perso2.bombeposer);
            }
        }

        [Fact]
        public void UnBonusRamasseAgitEtUnPouvoirCouteSesCristaux()
        {
            using (var partie = new Partie())
            {
                Terrain terrain = partie.NouvellePartieSoloPrete();
                int puissance = terrain.perso1.puissance;
                Bonus[] bonus = Partie.Champ<Bonus[]>(terrain, "bonus");
                // The bonus is put in slot 0 so that UpdateBonus, run for perso1, picks it up at
                // once, after which the slot is expected to be null.
                bonus[0] = new Bonus(1, 1, 1);
                terrain.UpdateBonus(terrain.perso1);
                Assert.Equal(puissance + 1, terrain.perso1.puissance);
                Assert.Null(bonus[0]);

                terrain.perso1.SuperPouvoir = 30;
                Partie.Touches(Keys.C);
                terrain.TouchePerso(1);
                Partie.Touches();
                // The power costs CoutCristaux of the character's type, so a cost of 10 would
                // leave 30 - 10 = 20 crystals.
                Assert.Equal(30 - terrain.CoutCristaux(terrain.perso1.TypePerso), terrain.perso1.SuperPouvoir);
                Assert.Equal(90, terrain.TempsCercle);

                // Its 18-frame animation ends on its last frame, the third of the fourth row.
                Animation anime = Array.Find(Partie.Champ<Animation[]>(terrain, "Animes"), a => a != null);
                anime.Temps = 0;
                // Frames are 144 pixels square, so column index 2 and row index 3 give x = 2 × 144
                // = 288 and y = 3 × 144 = 432.
                Assert.Equal(new Rectangle(288, 432, 144, 144), (Rectangle)Partie.Appel(anime, "ZoneAnimation"));
            }
        }

        [Fact]
        public void LaSortieSOuvreQuandToutLesMonstresMeurentEtTermineLeNiveau()
        {
            using (var partie = new Partie())
            {
                Terrain terrain = partie.NouvellePartieSoloPrete();
                int xSortie = Partie.Champ<int>(terrain, "Xsortie"), ySortie = Partie.Champ<int>(terrain, "Ysortie");
                // The exit cell holds 6 while monsters live and is expected to hold 2 once the
                // last one has died.
                Assert.Equal(6, Matrice(terrain)[xSortie, ySortie]);

                foreach (Monstre monstre in Monstres(terrain))
                    monstre.Mort = true;
                terrain.UpdateMonstre();
                Assert.Equal(0, terrain.MonstreEnVie);
                Assert.Equal(2, Matrice(terrain)[xSortie, ySortie]);

                terrain.perso1.Xpos = xSortie * 32;
                terrain.perso1.Ypos = ySortie * 32;
                terrain.TouchePerso(1);
                Assert.True(terrain.NewLvl);
                partie.Images(1);
                Assert.Equal(1, partie.Menu.type);

                // W, the bomb key, still held as the level-end menu opens confirms nothing there.
                Partie.Touches(Keys.W);
                // Forty frames with W held leave the menu at type 1, Lvl at 0 and sauvegarde1[0]
                // empty, so nothing on that menu was confirmed.
                partie.Images(40);
                Partie.Touches();
                Assert.Equal(1, partie.Menu.type);
                Assert.Equal(0, terrain.Lvl);
                Assert.Null(terrain.sauvegarde1[0]);
            }
        }

        [Fact]
        public void LesTouchesDeDebugFinissentLeNiveauEtDonnentTout()
        {
            using (var partie = new Partie())
            {
                Terrain terrain = partie.NouvellePartieSoloPrete();
                Partie.Touches(Keys.R, Keys.T);
                terrain.TouchePerso(1);
                Assert.True(terrain.NewLvl);

                Partie.Touches(Keys.O, Keys.P);
                terrain.TouchePerso(1);
                Partie.Touches();
                Assert.Equal(30, terrain.perso1.vie);
                Assert.Equal(256, terrain.perso1.SuperPouvoir);
                Assert.Equal(21, terrain.perso1.puissance);
                Assert.True(terrain.modFun);
            }
        }
    }
}
