namespace ZalnoRen.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool _Fake {
            get {
                return ((bool)(this["_Fake"]));
            }
            set {
                this["_Fake"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("250258701000001")]
        public string _FakedIso {
            get {
                return ((string)(this["_FakedIso"]));
            }
            set {
                this["_FakedIso"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8")]
        public int IcadSearchJSVersion {
            get {
                return ((int)(this["IcadSearchJSVersion"]));
            }
            set {
                this["IcadSearchJSVersion"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("function fill_val(id, value) {\r\n  if(!value.startsWith('%%')) {\r\n    $(id).val(value)\r\n  }\r\n}\r\nfunction search(state) {\r\n  //console.debug(\"search.state: \" + state)\r\n  if (state == 0) {\r\n    window.location.href = 'https://www.i-cad.fr/cso'\r\n      return 1;\r\n  }\r\n  else if(state == 1) {\r\n    // TODO: return same state if element not found so the caller can retry (it can happen when the page is not yet loaded)\r\n    document.getElementById('loginNum').value = \"%%__NUMBER__%%\"\r\n      document.getElementById('password').value = \"%%__PASSWORD__%%\"\r\n      document.getElementById('BtnLogAction').click()\r\n      return 2;\r\n  }\r\n  else if(state == 2) {\r\n    window.location.href = 'https://www.i-cad.fr/identification/recherche'\r\n      return 3;\r\n  }\r\n  else if(state == 3) {\r\n    // TODO: return same state if element not found so the caller can retry (it can happen when the page is not yet loaded)\r\n    $('#search_animal_insert').val(\"%%__ISO__%%\")\r\n      $('button[title=\"Rechercher\"]').click()\r\n  }\r\n  return 1000\r\n}\r\nfunction fill(state) {\r\n  //console.debug(\"fill.state: \" + state)\r\n  if (state == 0) {\r\n    window.location.href = 'https://www.i-cad.fr/cso'\r\n      return 1;\r\n  }\r\n  else if(state == 1) {\r\n    // TODO: return same state if element not found so the caller can retry (it can happen when the page is not yet loaded)\r\n    document.getElementById('loginNum').value = \"%%__NUMBER__%%\"\r\n      document.getElementById('password').value = \"%%__PASSWORD__%%\"\r\n      document.getElementById('BtnLogAction').click()\r\n      return 2;\r\n  }\r\n  else if(state == 2) {\r\n    window.location.href = 'https://www.i-cad.fr/identificateur/mesIdents'\r\n      return 3;\r\n  }\r\n  else if(state == 3) {\r\n    $('#identification_filter_insert').val(\"%%__ISO__%%\")\r\n      $('button:contains(\"Rechercher\")').click()\r\n      var elem = $('#result_gestion_identifications table tbody tr');\r\n    if(elem.length == 1) {\r\n      var iso = elem.find(\"td:nth-child(2)\").html().replace(/\\s+/g, '');\r\n      if(iso == \"%%__ISO__%%\") {\r\n        elem.click();\r\n        return 4;\r\n      }\r\n      else {\r\n        return 1000;\r\n      }\r\n    }\r\n    return 3;\r\n  }\r\n  else if(state == 4) {\r\n    $(\"#first-next\").click()\r\n      return 5;\r\n  }\r\n  else if(state == 5) {\r\n    $('#identification_emplacement_insert option:contains(\"%%__empins__%%\")').prop('selected', true)\r\n    fill_val(\"#identification_dateIdentification\", \"%%__dtii__%%\")\r\n    $(\"#second-next\").click()\r\n    return 6;\r\n  }\r\n  else if (state == 6) {\r\n    $('#' + $('label:contains(\"%%__codesp__%%\")').prop('for')).click()\r\n      fill_val(\"#identification_animal_dateNaissance\", \"%%__dtnai__%%\")\r\n\r\n      var codsexe = \"%%__codsexe__%%\";\r\n    if(codsexe == \"MALE\") {\r\n      $(\"#identification_animal_codeSexe_0\").click();\r\n    }\r\n    else {\r\n      $(\"#identification_animal_codeSexe_1\").click();\r\n    }\r\n\r\n    fill_val('#apparence_race_chien_auto', \"%%__race__%%\")\r\n    fill_val('#apparence_race_chat_auto', \"%%__race__%%\")\r\n    fill_val('#apparence_race_furet_auto', \"%%__race__%%\")\r\n    fill_val('#identification_animal_robe', \"%%__robe__%%\")\r\n    fill_val('#identification_animal_poil', \"%%__poil__%%\")\r\n    fill_val('#identification_animal_nomUsage', \"%%__noma__%%\")\r\n\r\n    var steri = \"%%__sterilisation__%%\";\r\n    if(steri == \"true\") {\r\n      $(\"#identification_animal_sterilise\").click();\r\n    }\r\n\r\n    $(\"#third-next\").click()\r\n    return 7;\r\n  }\r\n  else if (state == 7) {\r\n    $('#' + $('label:contains(\"%%__codcivi__%%\")').prop('for')).click()\r\n      fill_val('#identification_detenteur_lastName', \"%%__nom__%%\")\r\n      fill_val('#identification_detenteur_firstName', \"%%__prenom__%%\")\r\n      fill_val('#identification_detenteur_coords_zipCode', \"%%__codepos__%%\")\r\n      fill_val('#identification_detenteur_coords_city', \"%%__ville__%%\")\r\n      fill_val('#identification_detenteur_coords_streetName', \"%%__nomvoie__%%\")\r\n      fill_val('#identification_detenteur_coords_streetNum', \"%%__numvoie__%%\")\r\n      fill_val('#identification_detenteur_coords_mainPhone', \"%%__teleph__%%\")\r\n      fill_val('#identification_detenteur_coords_secondaryPhone', \"%%__telport__%%\")\r\n      fill_val('#identification_detenteur_coords_email', \"%%__email__%%\")\r\n      $(\"#fourth-next\").click()\r\n  }\r\n  return 1000;\r\n}")]
        public string IcadSearchJS {
            get {
                return ((string)(this["IcadSearchJS"]));
            }
            set {
                this["IcadSearchJS"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Number {
            get {
                return ((int)(this["Number"]));
            }
            set {
                this["Number"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Random {
            get {
                return ((string)(this["Random"]));
            }
            set {
                this["Random"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PreferredCaption {
            get {
                return ((string)(this["PreferredCaption"]));
            }
            set {
                this["PreferredCaption"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SaveRandom {
            get {
                return ((bool)(this["SaveRandom"]));
            }
            set {
                this["SaveRandom"] = value;
            }
        }
    }
}
