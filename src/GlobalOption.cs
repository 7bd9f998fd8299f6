/*
 * Keeps the game's language setting. The first instance loads every localization CSV under
 * Resources. It then picks a language from the saved "Locale" pref or from the device language,
 * falling back to English, and applies it through ChangeLocalize. ChangeLocalize stores the
 * language, passes it to Localization and broadcasts Event.Localize. After that, Update reapplies
 * whenever the public selectLanguage field differs from the language last applied.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


    /// <summary>
    /// 게임 환경 설정을 관리한다.
    /// </summary>
    public class GlobalOption : MonoBehaviour
    {

       public enum Event
        {
            /// <summary>
            /// Broadcast after each language change so listeners can refresh their text.
            /// </summary>
            Localize,
        }
       public enum Language
        {
            English,
            Korean,
            Spanish
        }

        static GlobalOption instance = null;

        public static GlobalOption Instance
        {
            get { return instance; }
        }

        Language currentLanguage;

        public Language selectLanguage;

        void Awake()
        {
            // Only the first instance becomes Instance; later ones return before loading or
            // applying anything.
            if (instance == null)
            {
                instance = this;
            }
            else
            {
                return;
            }

            LoadCSV();
            SetDefault();

        }

        void SetDefault()
        {
            // 만약 설정값이 없다면 시스템 값.
            string language = Language.English.ToString();

            if (ObscuredPrefs.HasKey("Locale"))
            {
                language = ObscuredPrefs.GetString("Locale");
            }
            else
            {
                // Matches the device language by enum name, e.g. SystemLanguage.Korean gives
                // "Korean"; a device language not in Language leaves English.
                foreach (string l in System.Enum.GetNames(typeof(Language)))
                {
                    if (l == Application.systemLanguage.ToString())
                        language = l;
                }
            }

        
            ObscuredPrefs.SetString("Locale", language);

            // Enum.Parse throws if a saved Locale string is not a Language member name.
            selectLanguage = (Language)System.Enum.Parse(typeof(Language), language);

            ChangeLocalize(selectLanguage);
        }

        void LoadCSV()
        {
            TextAsset[] csvs = Resources.LoadAll<TextAsset>("CSV/Localization");
            for (int i = 0; i < csvs.Length; i++)
            {
                Localization.LoadCSV(csvs[i], true);
            }
        }

        void Update()
        {
            if (currentLanguage == selectLanguage)
            {
                return;
            }

            ChangeLocalize(selectLanguage);

        }

        void ChangeLocalize(Language lang)
        {
            selectLanguage = currentLanguage = lang;
            ObscuredPrefs.SetString("Locale", lang.ToString());
            Localization.language = lang.ToString();

            EventManager.Broadcast(Event.Localize);  
        }


       
    }
