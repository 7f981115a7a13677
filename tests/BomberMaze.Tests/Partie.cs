using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BomberMaze.Tests
{
    /// <summary>
    /// Starts the real game in this process and reaches its private members, as a player would
    /// see them. One Partie at a time: the game, its texts and the keyboard are shared.
    /// </summary>
    sealed class Partie : IDisposable
    {
        const BindingFlags Prive = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        public readonly Principal Jeu;

        /// <summary>
        /// nouveauProfil clears Sauvegarde/ first, so the game starts as on a new machine.
        /// sansOpening marks the 300-frame opening as seen, so Update reads menus and play.
        /// </summary>
        public Partie(bool nouveauProfil = true, bool sansOpening = true)
        {
            if (nouveauProfil && Directory.Exists("Sauvegarde"))
                Directory.Delete("Sauvegarde", true);
            Global.Langue = 1;
            Jeu = new Principal();
            Touches();
            Jeu.RunOneFrame();
            if (sansOpening)
                Ecrire("tempsOpening", 300);
        }

        public Terrain Terrain => Lire<Terrain>("terrain");
        public Menu Menu => Lire<Menu>("menu");
        public bool MenuOn => Lire<bool>("MenuOn");

        public T Lire<T>(string nom) => Champ<T>(Jeu, nom);
        public void Ecrire(string nom, object valeur) => Fixer(Jeu, nom, valeur);
        public object Appeler(string nom, params object[] args) => Appel(Jeu, nom, args);

        public static T Champ<T>(object objet, string nom) => (T)Membre(objet.GetType(), nom).GetValue(objet);
        public static void Fixer(object objet, string nom, object valeur) => Membre(objet.GetType(), nom).SetValue(objet, valeur);
        public static object Appel(object objet, string nom, params object[] args) => objet.GetType().GetMethod(nom, Prive).Invoke(objet, args);

        static FieldInfo Membre(Type type, string nom) => type.GetField(nom, Prive) ?? Membre(type.BaseType, nom);

        /// <summary>
        /// What Update does when the open menu is confirmed (Enter, or Escape with -1).
        /// </summary>
        public void Choisir(int type, int selection)
        {
            Ecrire("MenuOn", false);
            Ecrire("InfoSup", false);
            Ecrire("menu", null);
            Appeler("ActionMenu", type, selection);
        }

        /// <summary>
        /// Confirms the open menu on selection through the frame loop, as Enter does.
        /// </summary>
        public void Valider(int selection)
        {
            Menu.selection = selection;
            Menu.selectionner = true;
            Images(1);
        }

        public void Images(int n)
        {
            for (int i = 0; i < n; i++)
                Jeu.RunOneFrame();
        }

        /// <summary>
        /// Holds these keys down (none releases all), as MonoGame's keyboard reports them.
        /// </summary>
        public static void Touches(params Keys[] touches)
        {
            var liste = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            liste.Clear();
            liste.AddRange(touches);
        }

        /// <summary>
        /// From the main menu through name and difficulty to the game mode menu (10).
        /// </summary>
        public void VersLeMode(int difficulte = 2)
        {
            Choisir(3, 1);
            Choisir(9, 1);
            Choisir(22, difficulte);
        }

        /// <summary>
        /// A new story game for one player, through the menus: name, difficulty, mode, players,
        /// character, class and GO. The intro and opening cinematics are set as asked (off by
        /// default), or left as the profile has them with null.
        /// </summary>
        public void NouvellePartieSolo(int difficulte = 2, int perso = 1, bool? cinematiques = false)
        {
            if (cinematiques.HasValue)
            {
                Terrain.global.CinIntro = cinematiques.Value;
                Terrain.global.CinOpen = cinematiques.Value;
            }
            VersLeMode(difficulte);
            Choisir(10, 1);
            Choisir(12, 1);
            Choisir(5, perso);
            Choisir(32, 1);
            Choisir(15, 1);
        }

        /// <summary>
        /// A new solo story game whose 240-frame countdown before the player may act has run out.
        /// </summary>
        public Terrain NouvellePartieSoloPrete()
        {
            NouvellePartieSolo();
            while (Terrain.perso1.TempsAvApparition > 0)
                Terrain.TouchePerso(1);
            return Terrain;
        }

        public void Dispose()
        {
            Touches();
            Jeu.Dispose();
        }
    }
}
