/*
 * Plain container for one language's game text, stored as lists of strings, with Dialogue nested
 * three levels deep. Nothing here fills the lists, so each stays null until something assigns it.
 */
using System.Collections.Generic;

namespace BomberMaze
{
    class TexteJeu
    {
        public string Langue;
        public List<string> Special;
        public List<List<string>> TitreMenu;
        public List<List<string>> BilioPerso;
        public List<string> NomPerso;
        public List<string> NomMonde;
        public List<string> NomPouvoir;
        public List<string> NomAffinite;
        public List<string> Credit;
        public List<string> SuccesCond;
        public List<string> NomSucces;
        public List<string> NomClasses;
        public List<List<List<string>>> Dialogue;
    }
}
