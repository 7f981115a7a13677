/*
 * Plays short solo games and checks what they write to disk: a save slot filled from the menus, a
 * save reloaded by a fresh Partie that keeps the profile on disk, the score recorded at game over,
 * and how NewScore orders the best-score table. SauverApresLeNiveau1 is the shared path from a new
 * game to a saved first level. Tests that check a restart dispose the first Partie before building
 * the second with nouveauProfil set to false.
 */
using System.IO;
using Xunit;

namespace BomberMaze.Tests
{
    /// <summary>
    /// Save slots, loading after a restart, game over and the best scores.
    /// </summary>
    public class SauvegardeTests
    {
        /// <summary>
        /// A story game on world 1 whose first level is cleared and saved from menu 1 into slot.
        /// </summary>
        static void SauverApresLeNiveau1(Partie partie, int slot)
        {
            // The helper starts with perso 2, yet the reload test expects TypePerso 1 after
            // loading.
            partie.NouvellePartieSolo(perso: 2);
            partie.Terrain.perso1.Name = "Tom";
            // Raising NewLvl makes the next frame from Images open menu 1, whose entry 2 leads to
            // the slot menu 7.
            partie.Terrain.NewLvl = true;
            partie.Images(1);
            partie.Choisir(1, 2);
            Assert.Equal(7, partie.Menu.type);
            // Slot numbers start at 1: slot 3 ends up in sauvegarde1[2].
            partie.Choisir(7, slot);
        }

        [Fact]
        public void SauverRemplitLeSlotChoisiEtPasseAuNiveauSuivant()
        {
            using (var partie = new Partie())
            {
                SauverApresLeNiveau1(partie, 3);

                Assert.Equal(1, partie.Terrain.Lvl);
                // Saving writes the story saves to Sauvegarde/File1, whatever the slot.
                Assert.True(File.Exists("Sauvegarde/File1"));
                Sauvegarde slot = partie.Terrain.sauvegarde1[2];
                Assert.Equal("Tom", slot.Name);
                Assert.Equal(0, slot.monde);
                Assert.Equal(1, slot.lvl);
                Assert.True(slot.score > 0);
                // Only the chosen slot is filled; slot 1 stays null.
                Assert.Null(partie.Terrain.sauvegarde1[0]);
            }
        }

        [Fact]
        public void UnePartieSauveeSeRechargeApresUnRedemarrage()
        {
            // The score is taken before the first Partie is disposed, to compare it with the one
            // loaded after the restart.
            long score;
            using (var partie = new Partie())
            {
                SauverApresLeNiveau1(partie, 6);
                score = partie.Terrain.perso1.score;
            }
            // nouveauProfil: false keeps the files the first Partie wrote, so the save must come
            // back from disk.
            using (var partie = new Partie(nouveauProfil: false))
            {
                Assert.Null(partie.Terrain.sauvegarde1[0]);
                partie.Choisir(3, 2);
                Assert.Equal(6, partie.Menu.type);
                // Slot 6 is shown at Texte[5], the same offset by one as in sauvegarde1.
                Assert.Equal("Tom", partie.Menu.Texte[5]);
                // Choosing slot 6 in menu 6 loads it and closes the menu, so the game resumes on
                // level 1 of world 1.
                partie.Choisir(6, 6);

                Terrain terrain = partie.Terrain;
                Assert.False(partie.MenuOn);
                Assert.Equal(0, terrain.Monde);
                Assert.Equal(1, terrain.Lvl);
                Assert.Equal(score, terrain.perso1.score);
                Assert.Equal(1, terrain.perso1.TypePerso);
                Assert.Equal("Tom", terrain.perso1.Name);
            }
        }

        [Fact]
        public void LaFinDePartieInscritLeScoreAuxMeilleursScores()
        {
            using (var partie = new Partie())
            {
                partie.NouvellePartieSolo();
                Terrain terrain = partie.Terrain;
                terrain.perso1.Name = "Tom";
                terrain.perso1.score = 1234;
                // No lives left and a dead player make the next frame end the game.
                terrain.perso1.vie = 0;
                terrain.perso1.Mort = true;
                partie.Images(1);
                Assert.Equal(4, partie.Menu.type);
                // Game over writes the best scores to Sauvegarde/File0, which the second Partie
                // reads back.
                Assert.True(File.Exists("Sauvegarde/File0"));
            }
            using (var partie = new Partie(nouveauProfil: false))
            {
                // Entry 3 of menu 3 opens menu 4 with the table loaded from disk.
                partie.Choisir(3, 3);
                Assert.Equal(4, partie.Menu.type);
                Assert.Equal("Tom", partie.Menu.BestScore.BestName[0]);
                Assert.Equal(1234, partie.Menu.BestScore.BestScore[0]);
            }
        }

        [Fact]
        public void UnMeilleurScoreDecaleLesAutresEtUnJoueurNApparaitQuUneFois()
        {
            using (var partie = new Partie())
            {
                Terrain terrain = partie.Terrain;
                terrain.perso1.modeFun = false;
                terrain.perso1.Name = "Ana";
                // Trace: Ana 100 first, Bob 300 goes above her, then Ana 200 replaces her own 100
                // instead of adding a second Ana line.
                terrain.NewScore(100);
                terrain.perso1.Name = "Bob";
                terrain.NewScore(300);
                terrain.perso1.Name = "Ana";
                terrain.NewScore(200);

                SaveBestScore table = terrain.bestScore;
                // The third place stays empty: a null name and a score of 0.
                Assert.Equal(new[] { "Bob", "Ana", null }, new[] { table.BestName[0], table.BestName[1], table.BestName[2] });
                Assert.Equal(new long[] { 300, 200, 0 }, new[] { table.BestScore[0], table.BestScore[1], table.BestScore[2] });

                // Free mode records nothing.
                terrain.perso1.modeFun = true;
                terrain.perso1.Name = "Cid";
                // 900 would top the table, so Bob staying first shows that nothing was recorded.
                terrain.NewScore(900);
                Assert.Equal("Bob", table.BestName[0]);
            }
        }
    }
}
