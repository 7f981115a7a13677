/*
 * Walks the menus by calling ActionMenu through Partie.Choisir with a menu type and an entry, then
 * checks which menu type opened next and what game state changed. Persistence tests close one
 * Partie and open a second with nouveauProfil false, so the second reads what the first saved in
 * Sauvegarde/. The sound test also reads MonoGame's MediaPlayer state and volume, which the menu
 * changes directly.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace BomberMaze.Tests
{
    /// <summary>
    /// The menus around play: pause and status, options, profile, achievements, credits.
    /// </summary>
    public class MenuTests
    {
        [Fact]
        public void LaPauseOuvreLesStatutsEtQuitteVersLeTitre()
        {
            using (var partie = new Partie())
            {
                partie.NouvellePartieSolo();
                partie.Terrain.Pause = true;
                partie.Images(1);
                Assert.Equal(2, partie.Menu.type);
                // Pause entry 3 leads to menu 25, whose entries 1 and 2 open 27 and 23 and whose
                // entry 3 returns to 2. Entry 1 of menu 23 comes back to 25.
                partie.Choisir(2, 3);
                Assert.Equal(25, partie.Menu.type);
                partie.Choisir(25, 1);
                Assert.Equal(27, partie.Menu.type);
                Assert.Equal(2, partie.Menu.Information[3, 0]);
                partie.Choisir(27, 1);
                partie.Choisir(25, 2);
                Assert.Equal(23, partie.Menu.type);
                partie.Choisir(23, 1);
                Assert.Equal(25, partie.Menu.type);
                partie.Choisir(25, 3);
                Assert.Equal(2, partie.Menu.type);

                // Choisir itself clears MenuOn, so the false here means resuming opened no new
                // menu, while Pause itself was cleared by ActionMenu.
                partie.Choisir(2, 1);
                Assert.False(partie.Terrain.Pause);
                Assert.False(partie.MenuOn);

                partie.Choisir(2, 5);
                Assert.Equal(3, partie.Menu.type);
            }
        }

        [Fact]
        public void LeStatutDuJoueur2NeMontreQueSesAtouts()
        {
            using (var partie = new Partie())
            {
                partie.NouvellePartieSolo();
                // With Mode2Gamer set, the same pause entry 3 opens menu 26 instead of 25, and
                // entry 3 of 26 opens 24.
                partie.Terrain.Mode2Gamer = true;
                partie.Terrain.perso1.bouclier = true;
                partie.Terrain.perso2.bouclier = false;
                partie.Choisir(2, 3);
                Assert.Equal(26, partie.Menu.type);
                partie.Choisir(26, 3);
                Assert.Equal(24, partie.Menu.type);
                // Information[5,0] is expected to follow perso2.bouclier, which is false, and not
                // perso1's, which is true.
                Assert.Equal(0, partie.Menu.Information[5, 0]);
            }
        }

        [Fact]
        public void UnSuccesAtteintEstMarqueFait()
        {
            using (var partie = new Partie())
            {
                partie.NouvellePartieSolo();
                Terrain terrain = partie.Terrain;
                // Achievement 17 starts at 99 so that the single monster death below brings it to
                // its maximum from ListeMaxSucces.
                terrain.global.ListeSucces[17] = 99;
                Partie.Champ<Monstre[]>(terrain, "monstres")[0].Mort = true;
                terrain.UpdateMonstre();
                Assert.Equal(Principal.ListeMaxSucces[17], terrain.global.ListeSucces[17]);
                Assert.Equal(1, partie.Appeler("NbrSuccesTerminer"));
                partie.Choisir(2, 2);
                Assert.Equal(21, partie.Menu.type);
                // The achievements menu, reached from pause entry 2, reports 100 for that finished
                // entry.
                Assert.Equal(100, partie.Menu.ListeScuces[17]);
            }
        }

        [Fact]
        public void LesOptionsDAffichageSeBasculentEtSontGardees()
        {
            // fps keeps the starting AffichageFPS across both games, so the checks hold whatever
            // the default is.
            bool fps;
            using (var partie = new Partie())
            {
                fps = partie.Terrain.AffichageFPS;
                partie.Choisir(3, 4);
                partie.Choisir(14, 1);
                Assert.Equal(33, partie.Menu.type);
                // Between them, entries 3 and 8 of display menu 33 flip AFFAnimation and
                // AffichageFPS, and the menu stays on 33 after each. Entry 9 goes back to options
                // menu 14.
                partie.Choisir(33, 3);
                partie.Choisir(33, 8);
                Assert.False(partie.Terrain.global.AFFAnimation);
                Assert.Equal(!fps, partie.Terrain.AffichageFPS);
                Assert.Equal(33, partie.Menu.type);
                partie.Choisir(33, 9);
                Assert.Equal(14, partie.Menu.type);
            }
            using (var partie = new Partie(nouveauProfil: false))
            {
                Assert.False(partie.Terrain.global.AFFAnimation);
                Assert.Equal(!fps, partie.Terrain.AffichageFPS);
                Assert.True(partie.Terrain.global.AFFBonus);
            }
        }

        [Fact]
        public void LeSonEtLaMusiqueSeCoupentEtLeursVolumesSontGardes()
        {
            using (var partie = new Partie())
            {
                Terrain terrain = partie.Terrain;
                partie.Choisir(3, 4);
                partie.Choisir(14, 3);
                Assert.Equal(35, partie.Menu.type);
                // Entry 1 of sound menu 35 toggles music: the first call stops MediaPlayer and the
                // second starts it again.
                partie.Choisir(35, 1);
                Assert.False(terrain.MusiqueOn);
                Assert.Equal(MediaState.Stopped, MediaPlayer.State);
                partie.Choisir(35, 1);
                Assert.Equal(MediaState.Playing, MediaPlayer.State);

                partie.Choisir(35, 3);
                Assert.False(terrain.SonOn);
                // With sound off, NouvelleMusique is expected to keep the same EffetSonore
                // instance.
                var effet = terrain.muz.EffetSonore;
                terrain.NouvelleMusique(8);
                Assert.Same(effet, terrain.muz.EffetSonore);

                // Music volume follows the cursor live (three steps right, as the arrow key does),
                // and is kept on confirming.
                partie.Choisir(35, 2);
                Assert.Equal(40, partie.Menu.type);
                Assert.Equal(51, partie.Menu.selection);
                // The volume is the selection minus one. Moving three steps from 51 reaches 54,
                // which gives 53 and MediaPlayer.Volume 0.53, and confirming 54 stores 53.
                Partie.Appel(partie.Menu, "Selection", 3);
                Assert.Equal(0.53f, MediaPlayer.Volume, 3);
                partie.Valider(54);
                Assert.Equal(53, terrain.global.VolumeMusique);
                partie.Choisir(35, 4);
                Assert.Equal(41, partie.Menu.type);
                // Sound effects menu 41 uses the same offset, so entry 31 sets GetVolumeSon to 30.
                partie.Choisir(41, 31);
                Assert.Equal(30, terrain.muz.GetVolumeSon());
                // Entry 5 leaves the sound menu. The reloaded game then finds sound off, both
                // volumes kept and MediaPlayer.Volume restored to 0.53.
                partie.Choisir(35, 5);
            }
            using (var partie = new Partie(nouveauProfil: false))
            {
                Assert.False(partie.Terrain.SonOn);
                Assert.Equal(53, partie.Terrain.global.VolumeMusique);
                Assert.Equal(0.53f, MediaPlayer.Volume, 3);
                Assert.Equal(30, partie.Terrain.muz.GetVolumeSon());
            }
        }

        [Fact]
        public void LIntroDUneHistoireSeJoueSePasseEtSesDialoguesSeFerment()
        {
            using (var partie = new Partie())
            {
                partie.NouvellePartieSolo(cinematiques: true);
                Terrain terrain = partie.Terrain;
                Assert.True(terrain.CinematiqueEncour);
                partie.Images(80);
                Assert.NotNull(Partie.Champ<Dialogue[]>(terrain, "dialogues")[0]);

                // Escape ends the intro, then the opening that follows it.
                for (int cinematique = 0; cinematique < 2; cinematique++)
                {
                    // Escape is held for a single frame and released before 25 more frames run, so
                    // each pass of the loop is a separate press.
                    Partie.Touches(Keys.Escape);
                    partie.Images(1);
                    Partie.Touches();
                    partie.Images(25);
                }
                Assert.False(terrain.CinematiqueEncour);
                Assert.All(Partie.Champ<Dialogue[]>(terrain, "dialogues"), Assert.Null);
            }
        }

        [Fact]
        public void LesCinematiquesCoupeesSontGardeesEtRespectees()
        {
            using (var partie = new Partie())
            {
                partie.Choisir(3, 4);
                partie.Choisir(14, 5);
                Assert.Equal(37, partie.Menu.type);
                partie.Choisir(37, 1);
                partie.Choisir(37, 2);
                Assert.Equal(partie.Lire<DataTexte>("dataTexte").LigneTexte(0, 24), partie.Menu.Texte[0]);
                partie.Choisir(37, 5);
            }
            using (var partie = new Partie(nouveauProfil: false))
            {
                Assert.False(partie.Terrain.global.CinIntro);
                Assert.False(partie.Terrain.global.CinOpen);
                // Passing null leaves the saved profile values in place, so no cinematic starts.
                partie.NouvellePartieSolo(cinematiques: null);
                Assert.False(partie.Terrain.CinematiqueEncour);
            }
        }

        [Fact]
        public void UneToucheRedefinieEstGardeeEtDeplaceLeJoueur()
        {
            using (var partie = new Partie())
            {
                partie.Choisir(3, 4);
                partie.Choisir(14, 2);
                partie.Choisir(34, 1);
                Assert.Equal(29, partie.Menu.type);
                // Entry 4 of key menu 29 opens menu 17, which waits for a key. Frames run with J
                // held until 17 closes, at most 100 of them.
                partie.Choisir(29, 4);
                Assert.Equal(17, partie.Menu.type);
                Partie.Touches(Keys.J);
                for (int i = 0; i < 100 && partie.Menu.type == 17; i++)
                    partie.Images(1);
                Partie.Touches();
                Assert.Equal(29, partie.Menu.type);
                // Once the key is taken the menu is back on 29 with the selection moved to 5 and
                // the fourth label showing J. The configuration file already exists before the
                // game is disposed.
                Assert.Equal(5, partie.Menu.selection);
                Assert.Equal("J", partie.Menu.Texte[3]);
                Assert.True(File.Exists("Sauvegarde/Configuration0"));
            }
            using (var partie = new Partie(nouveauProfil: false))
            {
                Assert.Equal(Keys.J, partie.Terrain.touche0.toucheDROITE);
                Terrain terrain = partie.NouvellePartieSoloPrete();
                Partie.Touches(Keys.J);
                for (int i = 0; i < 10; i++)
                    terrain.TouchePerso(1);
                Partie.Touches();
                Assert.True(terrain.perso1.Xpos > 32);
            }
        }

        [Fact]
        public void LeProfilSAfficheEtSeSupprime()
        {
            using (var partie = new Partie())
            {
                Terrain terrain = partie.Terrain;
                // MondeMax 5 and EXP 40 give the profile page known numbers: Texte[1] is expected
                // to show 40 and Texte[3] to show 5.
                terrain.global.MondeMax = 5;
                terrain.global.EXP = 40;
                partie.Choisir(3, 4);
                partie.Choisir(14, 4);
                partie.Choisir(36, 1);
                Assert.Equal(38, partie.Menu.type);
                Assert.Equal(new[] { "1", "40", "5" }, new[] { partie.Menu.Texte[0], partie.Menu.Texte[1], partie.Menu.Texte[3] });
                partie.Choisir(38, 1);
                partie.Choisir(36, 2);
                Assert.Equal(39, partie.Menu.type);
                // The delete confirmation, menu 39, opens on entry 2. Its entry 1 resets MondeMax
                // and EXP to 0 and returns to menu 36.
                Assert.Equal(2, partie.Menu.selection);
                partie.Choisir(39, 1);
                Assert.Equal(36, partie.Menu.type);
                Assert.Equal(0, terrain.global.MondeMax);
                Assert.Equal(0, terrain.global.EXP);
                partie.Choisir(36, 3);
            }
            using (var partie = new Partie(nouveauProfil: false))
                Assert.Equal(0, partie.Terrain.global.MondeMax);
        }

        [Fact]
        public void LesCreditsDefilentLaBiographieSOuvreEtLeJeuSeQuitte()
        {
            using (var partie = new Partie())
            {
                partie.Choisir(3, 6);
                Assert.Equal(20, partie.Menu.type);
                // Nombre is set to 1340 so that twelve frames bring credits menu 20 back to main
                // menu 3.
                partie.Menu.Nombre = 1340;
                partie.Images(12);
                Assert.Equal(3, partie.Menu.type);

                // W on the character carousel opens the biography of the highlighted one.
                partie.VersLeMode();
                partie.Choisir(10, 1);
                partie.Choisir(12, 1);
                partie.Menu.InfoSup = true;
                // With InfoSup set on the menu, confirming entry 2 opens biography 28 for
                // character 1, whose name line reads Vampire. Leaving it returns to menu 5 with
                // entry 2 still highlighted.
                partie.Valider(2);
                Assert.Equal(28, partie.Menu.type);
                Assert.Equal(1, partie.Menu.Nombre);
                Assert.Equal("Vampire", partie.Lire<DataTexte>("dataTexte").LigneTexte(2, 2, 1));
                partie.Choisir(28, 1);
                Assert.Equal(5, partie.Menu.type);
                Assert.Equal(2, partie.Menu.selection);

                // Main menu entry 7 quits, which is checked through the game's private _shouldExit
                // flag.
                partie.Choisir(3, 7);
                Assert.True(Partie.Champ<bool>(partie.Jeu, "_shouldExit"));
            }
        }
    }
}
