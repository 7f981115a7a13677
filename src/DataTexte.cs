/*
 * Loads translated game text from per-language files into the shared Datas list and looks up
 * single strings in it. GetTexte parses one file into a TexteJeu, splitting it into named
 * sections, some of them nested in blocks. GetData picks the entry matching Global.Langue, and
 * LigneTexte indexes into it, putting the caller's phrase in place of {phrase}. Datas must be
 * given a list before GetTexte runs, since it has no initializer here and GetTexte adds to it.
 */
using System;
using System.Collections.Generic;

namespace BomberMaze
{
    class DataTexte
    {
        /// <summary>
        /// Each successful GetTexte call appends one entry, so loading a language twice leaves two
        /// entries, and GetData uses the later one.
        /// </summary>
        public static List<TexteJeu> Datas;
        /// <summary>
        /// Reads Textes/Langue&lt;Langue&gt;.txt under the current directory. If the file is
        /// missing, nothing is added and no error is raised.
        /// </summary>
        public static void GetTexte(string Langue)
        {
            string file = System.IO.Path.Combine(System.Environment.CurrentDirectory, "Textes", "Langue" + Langue + ".txt");
            if (System.IO.File.Exists(file))
            {
                string[] Lines = System.IO.File.ReadAllLines(file);
                TexteJeu temp = new TexteJeu();
                temp.Langue = Langue;
                int pos = -1;
                List<string> temp2 = new List<string>();
                List<List<string>> temp3 = new List<List<string>>();
                foreach (string line in Lines)
                {
                    // Lines are trimmed before the tests below, so indented markers are still
                    // recognised. The two characters backslash and n become a real line break.
                    string recep = line.Trim();
                    recep = recep.Replace("\\n", "\n");
                    // Lines opening with two backslashes are comment lines; the length test keeps
                    // Substring from failing on shorter lines.
                    if (recep.Length > 1)
                    {
                        if (recep.Substring(0, 2) == @"\\")
                        {
                            continue;
                        }
                    }
                    // A <1:...> header must match exactly and starts a fresh list for its section,
                    // so a repeated header drops what the earlier one collected. pos keeps the
                    // open section until a line starting with </1: resets it to -1, and lines read
                    // while pos is -1 are discarded.
                    if (recep == "<1:Special>")
                    {
                        pos = 0;
                        temp.Special = new List<string>();
                    }
                    else if(recep == "<1:Titre Menu>")
                    {
                        pos = 1;
                        temp.TitreMenu = new List<List<string>>();
                    }
                    else if (recep == "<1:Biblio Perso>")
                    {
                        pos = 2;
                        temp.BilioPerso = new List<List<string>>();
                    }
                    else if (recep == "<1:Nom Perso>")
                    {
                        pos = 3;
                        temp.NomPerso = new List<string>();
                    }
                    else if (recep == "<1:Nom Monde>")
                    {
                        pos = 4;
                        temp.NomMonde = new List<string>();
                    }
                    else if (recep == "<1:Nom Pouvoir>")
                    {
                        pos = 5;
                        temp.NomPouvoir = new List<string>();
                    }
                    else if (recep == "<1:Nom Affinite>")
                    {
                        pos = 6;
                        temp.NomAffinite = new List<string>();
                    }
                    else if (recep == "<1:Credit>")
                    {
                        pos = 7;
                        temp.Credit = new List<string>();
                    }
                    else if (recep == "<1:Succes Condition>")
                    {
                        pos = 8;
                        temp.SuccesCond = new List<string>();
                    }
                    else if (recep == "<1:Succes Titre>")
                    {
                        pos = 9;
                        temp.NomSucces = new List<string>();
                    }
                    else if (recep == "<1:Dialogue>")
                    {
                        pos = 10;
                        temp.Dialogue = new List<List<List<string>>>();
                    }
                    else if (recep == "<1:Nom Classe>")
                    {
                        pos = 11;
                        temp.NomClasses = new List<string>();
                    }
                    else if (recep.Length > 3 && recep.Substring(0, 4) == "</1:") pos = -1;
                    else if (pos == 0) temp.Special.Add(recep);
                    else if (pos == 1)
                    {
                        // In menu and library sections, <2: starts a new block and </2: appends
                        // it; every other line, blank ones included, goes into the current block.
                        // A new list is made per block, so blocks already added keep their own
                        // lines.
                        if (recep.Length > 2 && recep.Substring(0, 3) == "<2:") temp2 = new List<string>();
                        else if (recep.Length > 3 && recep.Substring(0, 4) == "</2:") temp.TitreMenu.Add(temp2);
                        else temp2.Add(recep);
                    }
                    else if (pos == 2)
                    {
                        if (recep.Length > 2 && recep.Substring(0, 3) == "<2:") temp2 = new List<string>();
                        else if (recep.Length > 3 && recep.Substring(0, 4) == "</2:") temp.BilioPerso.Add(temp2);
                        else temp2.Add(recep);
                    }
                    else if (pos == 3)temp.NomPerso.Add(recep);
                    else if (pos == 4) temp.NomMonde.Add(recep);
                    else if (pos == 5) temp.NomPouvoir.Add(recep);
                    else if (pos == 6) temp.NomAffinite.Add(recep);
                    else if (pos == 7) temp.Credit.Add(recep);
                    else if (pos == 8) temp.SuccesCond.Add(recep);
                    else if (pos == 9) temp.NomSucces.Add(recep);
                    else if (pos == 10)
                    {
                        // Dialogues nest one level deeper: <2: opens a dialogue, <3: opens a group
                        // of lines in it, </3: adds the group to the dialogue and </2: adds the
                        // dialogue to the section. In flat sections each line, blank or not,
                        // becomes the next entry.
                        if (recep.Length > 2 && recep.Substring(0, 3) == "<2:") temp3 = new List<List<string>>();
                        else if (recep.Length > 3 && recep.Substring(0, 4) == "</2:") temp.Dialogue.Add(temp3);
                        else if (recep.Length > 2 && recep.Substring(0, 3) == "<3:") temp2 = new List<string>();
                        else if (recep.Length > 3 && recep.Substring(0, 4) == "</3:") temp3.Add(temp2);
                        else temp2.Add(recep);
                    }
                    else if (pos == 11) temp.NomClasses.Add(recep);
                }
                // The language entry joins Datas only once the whole file has been read.
                Datas.Add(temp);
            }
        }

        /// <summary>
        /// Maps Global.Langue 1 to FR and 2 to EN, falling back to FR for any other value. The loop
        /// keeps the last matching entry, and with no match an empty TexteJeu is returned.
        /// </summary>
        public TexteJeu GetData()
        {
            TexteJeu Recept= new TexteJeu();
            string test="FR";
            switch (Global.Langue)
            {
                case 1:
                    test = "FR";
                    break;
                case 2:
                    test = "EN";
                    break;
            }
            foreach (TexteJeu a in Datas)
            {
                if (a.Langue == test) Recept = a;
            }
            return Recept;
        }

        /// <summary>
        /// type1 picks the section and type2 the entry. Menu and library text is 1-based, block
        /// type2 then line type3; other sections are 0-based, and dialogues use dialogue type2,
        /// group type3, line type4. An index above the stored range gives an empty string, for
        /// example LigneTexte(1, 2, 3) returns the third line of the second menu block.
        /// </summary>
        public string LigneTexte(int type1, int type2, int type3 = 0, string phrase ="", int type4 = 0)
        {
            string retour = "";
            TexteJeu data = GetData();
            switch (type1)
            {
                // Special text is indexed with no bounds test, so type2 must be a valid 0-based
                // index.
                case 0:
                    //texte autre
                    retour = data.Special[type2];
                    retour = retour.Replace("{phrase}", phrase);
                    break;

                case 1:
                    //texte menu
                    if (type2 - 1 < data.TitreMenu.Count)
                    {
                        // Only upper bounds are tested here, so type2 and type3 must both be at
                        // least 1.
                        List<string> s = data.TitreMenu[type2 - 1];
                        if(type3 - 1 < s.Count)
                        {
                            retour = s[type3 - 1];
                            // The placeholder {phrase} is replaced by the caller's phrase; with
                            // the default empty phrase it is simply removed.
                            retour = retour.Replace("{phrase}", phrase);
                        }
                    }
                    break;

                case 2:
                    // texte biblio2
                    if (type2 - 1 < data.BilioPerso.Count)
                    {
                        List<string> s = data.BilioPerso[type2 - 1];
                        if (type3 - 1 < s.Count)
                        {
                            retour = s[type3 - 1];
                            retour = retour.Replace("{phrase}", phrase);
                        }
                    }
                    break;

                case 3:
                    //nom Perso
                    if (type2 < data.NomPerso.Count)
                    {
                        retour = data.NomPerso[type2];
                        retour = retour.Replace("{phrase}", phrase);
                    }
                    break;

                case 4:
                    //nom Monde
                    if (type2 < data.NomMonde.Count)
                    {
                        retour = data.NomMonde[type2];
                        retour = retour.Replace("{phrase}", phrase);
                    }
                    break;

                case 5:
                    //nom Pouvoir
                    if (type2 < data.NomPouvoir.Count)
                    {
                        retour = data.NomPouvoir[type2];
                        retour = retour.Replace("{phrase}", phrase);
                    }
                    break;

                case 6:
                    //nom Affinite
                    if (type2 < data.NomAffinite.Count)
                    {
                        retour = data.NomAffinite[type2];
                        retour = retour.Replace("{phrase}", phrase);
                    }
                    break;

                case 7:
                    //Credit
                    if (type2 < data.Credit.Count)
                    {
                        retour = data.Credit[type2];
                        retour = retour.Replace("{phrase}", phrase);
                    }
                    break;

                case 8:
                    //SuccesCond
                    if (type2 < data.SuccesCond.Count)
                    {
                        retour = data.SuccesCond[type2];
                        retour = retour.Replace("{phrase}", phrase);
                    }
                    break;

                case 9:
                    //NomSucces
                    if (type2 < data.NomSucces.Count)
                    {
                        retour = data.NomSucces[type2];
                        retour = retour.Replace("{phrase}", phrase);
                    }
                    break;

                case 10:
                    //Dialogue
                    if (type2 < data.Dialogue.Count)
                    {
                        // For example LigneTexte(10, 0, 1, "", 2) returns the third line of the
                        // second group of the first dialogue.
                        List<List<string>> t = data.Dialogue[type2];
                        if (type3 < t.Count)
                        {
                            List<string> t2 = t[type3];
                            if (type4 < t2.Count)
                            {
                                retour = t2[type4];
                                retour = retour.Replace("{phrase}", phrase);
                            }
                        }
                    }
                    break;

                case 11:
                    //NomClasses
                    if (type2 < data.NomClasses.Count)
                    {
                        retour = data.NomClasses[type2];
                        retour = retour.Replace("{phrase}", phrase);
                    }
                    break;
            }
            // Any type1 outside 0 to 11 returns the empty string.
            return retour;
        }
    }
}
