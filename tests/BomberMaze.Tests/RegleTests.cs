/*
 * Exercises two rules with xUnit, each on its own disposed Partie. The first checks how DataTexte
 * returns text lines for the current language, including a language file written to disk, parsed
 * and then removed. The second checks the grid decoded for a solo game's first level (borders,
 * exit, walls, starting points), then loads the last level of the last world and plays past it to
 * the end of the game.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Xunit;

namespace BomberMaze.Tests
{
    /// <summary>
    /// The rules under the jobs: text lookup, and how a level map is decoded.
    /// </summary>
    public class RegleTests
    {
        [Fact]
        public void LesTextesSeLisentDansLaLangueCouranteEtRendentVideHorsDesListes()
        {
            // Disposing the Partie at the end of the block ends the game built for this test
            // alone.
            using (var partie = new Partie())
            {
                DataTexte texte = partie.Lire<DataTexte>("dataTexte");
                // The fourth argument comes back inside the line: "7/60" on its own here, and
                // "1.0.0" after "Version" in the next call.
                Assert.Equal("7/60", texte.LigneTexte(1, 21, 2, "7/60"));
                Assert.Equal("Version 1.0.0", texte.LigneTexte(7, 1, 0, "1.0.0"));
                // Indexes outside a list give an empty string rather than an exception, both with
                // and without the extra arguments.
                Assert.Equal("", texte.LigneTexte(1, 31, 2));
                Assert.Equal("", texte.LigneTexte(4, 20));
                Assert.Equal("Moine", texte.LigneTexte(3, 0));
                // Global.Langue is static, so the same call with the same indexes now reads the
                // second language's list.
                Global.Langue = 2;
                Assert.Equal("Monk", texte.LigneTexte(3, 0));

                // A line between a closed section and the next header belongs to no section.
                string fichier = Path.Combine("Textes", "LangueXX.txt");
                // The blank line between the closed Nom Perso section and the Special header, and
                // the Special section with no closing tag, are the cases under test: only "Moine"
                // may land in NomPerso and "Oui" in Special.
                File.WriteAllLines(fichier, new[] { "<1:Nom Perso>", "Moine", "</1:Nom Perso>", "", "<1:Special>", "Oui" });
                try
                {
                    DataTexte.GetTexte("XX");
                    TexteJeu xx = DataTexte.Datas.Find(t => t.Langue == "XX");
                    Assert.Equal(new[] { "Moine" }, xx.NomPerso);
                    Assert.Equal(new[] { "Oui" }, xx.Special);
                }
                finally
                {
                    // Removing both the file and the parsed XX entry from the static list keeps
                    // this extra language out of other tests.
                    File.Delete(fichier);
                    DataTexte.Datas.RemoveAll(t => t.Langue == "XX");
                }

                // An empty dialogue line would never finish typing: every one the cinematics ask
                // for holds text, in both languages.
                for (Global.Langue = 1; Global.Langue <= 2; Global.Langue++)
                {
                    // Both lines of entry 10 are checked for indexes 0 to 21, then the 6 lines of
                    // its entry 2 and 5 lines for each of 20 worlds.
                    for (int perso = 0; perso < 22; perso++)
                    {
                        Assert.NotEmpty(texte.LigneTexte(10, 0, perso));
                        Assert.NotEmpty(texte.LigneTexte(10, 1, perso));
                    }
                    for (int ligne = 0; ligne < 6; ligne++)
                        Assert.NotEmpty(texte.LigneTexte(10, 2, 0, "", ligne));
                    for (int monde = 0; monde < 20; monde++)
                        for (int ligne = 0; ligne < 5; ligne++)
                            Assert.NotEmpty(texte.LigneTexte(10, 3, monde, "", ligne));
                }
            }
        }

        [Fact]
        public void LaCarteDuNiveauDonneBordsSortieMursEtDeparts()
        {
            using (var partie = new Partie())
            {
                partie.NouvellePartieSolo();
                Terrain terrain = partie.Terrain;
                // Champ reads a field of the terrain by its name, here the level grid.
                int[,] matrice = Partie.Champ<int[,]>(terrain, "Matrice");
                // With i from 0 to 20 the four reads cover every cell on each edge of the 21 by 21
                // grid, so corners are checked twice.
                for (int i = 0; i < 21; i++)
                    foreach (int bord in new[] { matrice[i, 0], matrice[i, 20], matrice[0, i], matrice[20, i] })
                        Assert.InRange(bord, 7, 9);
                Assert.Equal(new Point(19, 1), new Point(Partie.Champ<int>(terrain, "Xsortie"), Partie.Champ<int>(terrain, "Ysortie")));
                Assert.Equal(6, matrice[19, 1]);
                Assert.Equal(5, matrice[1, 5]);
                Assert.Equal(0, matrice[1, 2]);
                // Positions are in pixels at 32 per cell: (32, 32) is cell (1, 1), and the second
                // player starts on cell (19, 19) in the opposite corner.
                Assert.Equal(new Point(32, 32), new Point(terrain.perso1.Xpos, terrain.perso1.Ypos));
                Assert.Equal(new Point(19 * 32, 19 * 32), new Point(terrain.perso2.Xpos, terrain.perso2.Ypos));

                // The last level of world 20 holds its boss alone.
                terrain.Monde = 19;
                terrain.Lvl = 4;
                // ChargementLvl rebuilds the level from the Monde and Lvl values set just above.
                terrain.ChargementLvl();
                Monstre boss = Partie.Champ<Monstre[]>(terrain, "monstres")[0];
                Assert.Equal(1, terrain.MonstreEnVie);
                // (320, 96) is cell (10, 3) at 32 pixels per cell.
                Assert.Equal(new Point(320, 96), new Point(boss.Xpos, boss.Ypos));
                Assert.Equal(8, boss.Type);

                // Past it, the game is won and over: the best scores follow.
                partie.Choisir(1, 1);
                Assert.Equal(20, terrain.Monde);
                Assert.Equal(20, terrain.global.MondeMax);
                Assert.Equal(0, terrain.MonstreEnVie);
                Assert.True(terrain.perso1.Mort);
                // One frame is enough for the dead player to bring up menu 4.
                partie.Images(1);
                Assert.Equal(4, partie.Menu.type);
            }
        }
    }
}
