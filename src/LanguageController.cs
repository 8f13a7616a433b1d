/*
 * Provides two-language UI strings looked up by code. Each entry's val holds the Russian text at
 * index 0 and the English text at index 1. GetString picks the Russian text on a Russian system
 * language and the English text on any other.
 */
using UnityEngine;



public class LanguageController
{

    public class Trans
    {

        public string code;
        public string[] val;


        public Trans(string code, string[] val)
        {
            this.code = code;
            this.val = val;
        }
    }

    public static Trans[] translations = new Trans[]{
        new Trans("unity_failed",       new string[]{"Не удалось загрузить видео. Проверьте соединение с интернетом","Failed to load the video. Check internet connection"}),
        new Trans("record_failed",       new string[]{"Не удалось определить голос","Unable to determine the voice"}),
        new Trans("video",       new string[]{"Открыть новый элемент за просмотр рекламы?","Open new element for viewing ads?"}),
        new Trans("yes",       new string[]{"Да","Yes"}),
        new Trans("saved",       new string[]{"Сохранено","Saved"}),
        new Trans("iplay",       new string[]{"Создавать аниме персонажей!","Create anime characters!"}),
        new Trans("inapp",       new string[]{"В приложении","In the app"}),
        new Trans("app_name",       new string[]{"Аниме Лицо Фото Мейкер","Anime Face Photo Maker"})
    };


    public static string GetString(string s)
    {

        // A linear search that returns the first entry whose code matches, so a duplicate code
        // hides any later entry with the same code.
        for (int i = 0; i < translations.Length; i++)
        {
            if (translations[i].code == s)
            {

                if (Application.systemLanguage == SystemLanguage.Russian)
                {
                    return translations[i].val[0];
                }
                else
                {
                    return translations[i].val[1];
                }


            }

        }
        // An unknown code is returned unchanged, so a missing entry shows the key itself.
        return s;
    }

}
