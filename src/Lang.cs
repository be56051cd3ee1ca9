/*
 * Holds UI text for two languages, English at index 0 and French at index 1, each as a string
 * array indexed by the message constants. init must run before get, because it builds both tables
 * and then selects one through setLanguage. get looks up an entry in the selected table; getNames
 * lists each table's display name in the same order setLanguage expects.
 */
using System;

namespace ZalnoRen
{
    class Lang
    {
        /// <summary>
        /// Each constant is a slot number in every language array, and NAME holds the language's
        /// own display name.
        /// </summary>
        public static int NAME = 0;
        public static int READY = 1;
        public static int WAITING_COMMAND = 2;
        public static int UPDATING = 3;
        public static int BT_UPDATE_NOT_IMPLEMENTED = 4;
        public static int CMAXRW_FW_DL_ERROR = 5;
        public static int CMAXRW_FW_SUCCESS = 6;
        public static int CMAXRW_FW_UPDATE_AVAILABLE = 7;
        public static int CMAXRW_FW_UPDATE_ASK = 8;
        public static int CMAXRW_FW_UPDATING = 9;
        public static int SENDING_COMMAND = 10;
        public static int CONNECTING = 11;
        public static int SHOW_DETAILS = 12;
        public static int CONNECTOR_UPDATE = 13;
        public static int HANDLING_COMMAND = 14;
        public static int PETLINK_CONN_ERROR = 15;
        public static int SUCCESS = 16;
        public static int ERR_NO_SERIAL = 17;
        public static int ERR_SEND_BACK = 18;
        public static int ERR_OCCURED = 19;
        public static int HIDE_DETAILS = 20;
        

        /// <summary>
        /// Index into Languages of the table that get reads; any value setLanguage stores is a
        /// valid position.
        /// </summary>
        static private int selected = 0;
        static private System.Collections.Generic.List<String[]> Languages = new System.Collections.Generic.List<String[]>();

        public static void init(int index)
        {
            
            // Each table has 1024 slots, and any slot that is not assigned below stays null, so
            // get returns null for it.
            String[] l = new String[1024];
            l[NAME] = "English";
            l[READY] = "Ready";
            l[WAITING_COMMAND] = "Waiting for command from Petlink.";
            l[UPDATING] = "Updating";
            l[BT_UPDATE_NOT_IMPLEMENTED] = "Bluetooth update not yet implemented.";
            l[CMAXRW_FW_DL_ERROR] = "Failed to download the new CMAXRW firmware.";
            l[CMAXRW_FW_SUCCESS] = "Your CMAXRW has been successfully updated !";
            l[CMAXRW_FW_UPDATE_AVAILABLE] = "CMAXRW update available";
            l[CMAXRW_FW_UPDATE_ASK] = "A newer version of the CMAXRW firmware is available.\r\nYou should update now, or your CMAXRW may not continue to work correctly with Petlink application.\r\n\r\nDo you want to download and update now ?";
            l[CMAXRW_FW_UPDATING] = "Updating CMAXRW";
            l[SENDING_COMMAND] = "Sending command to the CMAXRW on port {0}";
            l[CONNECTING] = "Connecting ({0})";
            l[SHOW_DETAILS] = "Show details";
            l[HIDE_DETAILS] = "Hide details";
            l[CONNECTOR_UPDATE] = "You need to update your version of ZalnoRen. Expected version : {0}.{1}.{2}";
            l[HANDLING_COMMAND] = "Handling command ...";
            l[PETLINK_CONN_ERROR] = "Error, communication error with Petlink server.";
            l[SUCCESS] = "Success.";
            l[ERR_NO_SERIAL] = "Error, no serial port found.";
            l[ERR_SEND_BACK] = "Error, could not send back the response to the Petlink server.";
            l[ERR_OCCURED] = "An error occured";
            
            Languages.Add(l);

            l = new String[1024];
            l[NAME] = "Français";
            l[READY] = "Prêt";
            l[WAITING_COMMAND] = "En attente de commande de Petlink.";
            l[UPDATING] = "Mise à jour en cours";
            l[BT_UPDATE_NOT_IMPLEMENTED] = "La mise à jour par Bluetooth n'est pas supportée.";
            l[CMAXRW_FW_DL_ERROR] = "Le téléchargement du nouveau firmware du CMAXRW a échoué.";
            l[CMAXRW_FW_SUCCESS] = "Votre CMAXRW a été mis à jour !";
            l[CMAXRW_FW_UPDATE_AVAILABLE] = "Mise à jour CMAXRW disponible";
            l[CMAXRW_FW_UPDATE_ASK] = "Une nouvelle version du microprogramme du CMAXRW est disponible.\r\nVeuillez la télécharger pour poursuivre l'utilisation de Petlink. Merci.\r\n\r\nVoulez-vous mettre à jour maintenant ?";
            l[CMAXRW_FW_UPDATING] = "Mise à jour du CMAXRW en cours";
            l[SENDING_COMMAND] = "Envoi d'une commande au CMAXRW sur {0}";
            l[CONNECTING] = "Connection en cours ({0})";
            l[SHOW_DETAILS] = "Afficher détails";
            l[HIDE_DETAILS] = "Masquer détails";
            l[CONNECTOR_UPDATE] = "Vous devez mettre à jour votre Connector Renvifen. Version attendue : {0}.{1}.{2}";
            l[HANDLING_COMMAND] = "Traitement de la commande ...";
            l[PETLINK_CONN_ERROR] = "Erreur, problème de communication avec le site Petlink.";
            l[SUCCESS] = "Succès";
            l[ERR_NO_SERIAL] = "Erreur, aucun port série trouvé.";
            l[ERR_SEND_BACK] = "Erreur, impossible d'envoyer la réponse au serveur Petlink.";
            l[ERR_OCCURED] = "Une erreur est survenue";

            Languages.Add(l);

            // Applies the requested index only after both tables exist, because setLanguage checks
            // the index against Languages.Count.
            Lang.setLanguage(index);
            
            return;
        }

        /// <summary>
        /// Only indexes from 1 to Count-1 are taken as given; 0, negative or too-large values
        /// select English. For example, 1 selects French, while 5 or -1 selects English.
        /// </summary>
        public static void setLanguage(int index)
        {
            if (index > 0 && index < Languages.Count)
            {
                selected = index;
            }
            else
            {
                selected = 0;
            }
        }

        public static int getLanguage()
        {
            return selected;
        }

        /// <summary>
        /// Reads the slot from the selected table. It throws if init has not run, since Languages
        /// is then empty, or if the index is outside 0 to 1023.
        /// </summary>
        public static String get(int index)
        {
            return Languages[selected][index];
        }

        /// <summary>
        /// Returns the display names in table order, English then Français, so a position in this
        /// array can be passed straight to setLanguage.
        /// </summary>
        public static String[] getNames()
        {
            String[] names = new String[Languages.Count];
            for(int i = 0; i < Languages.Count; i++)
            {
                names[i] = Languages[i][NAME];
            }
            return names;
        }
    }
}
