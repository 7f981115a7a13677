using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.IO.IsolatedStorage;

namespace BomberMaze
{
    /// <summary>
    /// Binary serialization writes every field of this class, so renaming, removing or retyping a
    /// field can stop older save files from loading.
    /// </summary>
    [Serializable]
    class Sauvegarde
    {
        public int lvl;//niveau sur lequel le joueur se situe
        public int monde;//monde sur lequel le joueur se situe
        public int Difficultes;//niveau de difficulter de battle sur lequel le joueur est
        public int Fragment;// s'il a complété le second mode de difficulter ou non
        public int Classe;//birds, humain ou seignor

        public int puissance;//puissance des bombes
        public int NbrBombeMax;//nbr de bombe
        public int vie;//vie
        public int TempsInvinsible;//temps d'invincibilité
        public int TempsMalus;//temps qu'il reste avant la fin du malus
        public int TypePerso;//l'item qu'il a choisi dans le magasin
        public int SuperPouvoir;//son super pouvoir

        public bool Detonateur;//si il a un détonateur
        public bool FlamePassente;//si il a passé la flame
        public bool MurPassent;//si il a passé le pouvoir de passé a travers les murs
        public bool BombePassante;//s'il a passé le pouvoir de passé au dessus des bombes
        public bool MalusBombeMise;//s'il a le bonus de la mise de bombe
        public bool mode2Gamer;//si il à activer le mode 2 gamers
        public bool Carte;//s'il souhaite affiché la carte
        public bool protectionInstentane;//si il a la protection instenanété
        public bool MalusVitesse;//s'il a le bonus de la vitesse diminuer
        public bool MalusBmbeNonPosse;//s'il a le bonus de la pose de bombe impossible
        public bool MalusBombeTemps;//s'il a le bonus du temps d'explosion dimnuer
        public bool modeFun;//si il a le mode fun
        public bool Mort;//s'il a activé le mode mort
        public bool Boussole;//s'il a le pouvoir de detection
        public bool Aquabulle;//s'il a le pouvoir d'aquabulle
        /// <summary>
        /// This initializer runs only on construction; a deserialized save takes the value stored
        /// in the file instead.
        /// </summary>
        public bool modeDefi= false;//s'il a le mode défi

        public long score;
        public int TempsDeJeu;
        public double VieReel;
        public double bostVie;
        public double bostDef;
        public double bostAtk;
        public double bostOr;
        public float VitessePerso;

        public string Name;//nom de la sauvegarde

        /// <summary>
        /// Writes at the stream's current position and leaves the stream open; the caller owns it
        /// and must close it.
        /// </summary>
        public void Save(BinaryFormatter serializer, FileStream file){
            serializer.Serialize(file, this);
        }
    }
}
