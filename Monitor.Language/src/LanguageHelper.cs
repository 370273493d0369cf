/*
 * Keeps the WPF application's merged resource dictionaries in step with a language code read from
 * a text file in the config folder. StartWatch reads the file once, then a FileSystemWatcher
 * rereads it on each creation or write. A non-empty code is sent to the UI thread and passed to
 * SwitchLanguage. SwitchLanguage swaps the current code's dictionary URIs for the new code's, and
 * the static _curLangType records which set is loaded. GetLanguageString looks up a key in the
 * current code's dictionaries without touching application resources.
 */
using Nova.LCT.GigabitSystem.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace Monitor.Language
{
    public static class LanguageHelper
    {
        public static readonly string LCTLanguageConfigPath = ConstValue.CONFIG_FOLDER;
        public static readonly string LCTLanguageConfigFile = "Lang.txt";
        public static readonly string langbase = "pack://application:,,,/Monitor.Language;component/Lang/";

        /// <summary>
        /// Maps a lowercased language code to its two pack URIs. Lookups lowercase the code first,
        /// so "ZH-CN" and "zh-CN" both reach "zh-cn", while a code with no entry makes GetAddUri
        /// throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<string, List<string>> languageResourceMap = new Dictionary<string, List<string>>() {
         {"de",new List<string>{langbase+"de/LangXml.DE.xaml",langbase+"de/LangXmlStr.DE.xaml",} },
         {"en",new List<string>{langbase+"en/LangXml.en.xaml",langbase+"en/LangXmlStr.en.xaml",} },
         {"es",new List<string>{langbase+"es/LangXml.es.xaml",langbase+"es/LangXmlStr.es.xaml",} },
         {"fr",new List<string>{langbase+"fr/LangXml.fr.xaml",langbase+"fr/LangXmlStr.fr.xaml",} },
         {"ja-jp",new List<string>{langbase+"ja-JP/LangXml.ja-JP.xaml",langbase+"ja-JP/LangXmlStr.ja-JP.xaml",} },
         {"ko-kr",new List<string>{langbase+"ko-KR/LangXml.ko-KR.xaml",langbase+"ko-KR/LangXmlStr.ko-KR.xaml",} },
           {"pt-pt",new List<string>{langbase+"pt-pt/LangXml.pt-pt.xaml",langbase+"pt-pt/LangXmlStr.pt-pt.xaml",} },
         {"ru",new List<string>{langbase+"Ru/LangXml.Ru.xaml",langbase+"Ru/LangXmlStr.Ru.xaml",} },
         {"th",new List<string>{langbase+"TH/LangXml.TH.xaml",langbase+"TH/LangXmlStr.TH.xaml",} },
         {"zh-cht",new List<string>{langbase+"zh-CHT/LangXml.zh-CHT.xaml",langbase+"zh-CHT/LangXmlStr.zh-CHT.xaml",} },
         {"zh-cn",new List<string>{langbase+"zh-CN/LangXml.zh-CN.xaml",langbase+"zh-CN/LangXmlStr.zh-CN.xaml",} } };

        /// <summary>
        /// SwitchLanguage compares against this value case-sensitively, so switching from "zh-CN"
        /// to "zh-cn" still removes and re-adds the same dictionaries.
        /// </summary>
        private static string _curLangType = "zh-CN";

        /// <summary>
        /// 根据Key获取多语言里的字符串
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetLanguageString(string key)
        {
            // Each call builds new dictionaries from the URIs and lowercases the key. The first
            // dictionary holding the key wins, and null is returned if none holds it.
            foreach (var item in GetAddUri(_curLangType))
            {
                ResourceDictionary dic = new ResourceDictionary { Source = new Uri(item, UriKind.Absolute) };
                if (dic.Contains(key.ToLower()))
                {
                    return dic[key.ToLower()].ToString();
                }
            }
            return null;
        }
        /// <summary>
        /// 切换语言
        /// </summary>
        /// <param name="language"></param>
        public static void SwitchLanguage(string language)
        {
            if (_curLangType == language) return;

            // Both lists are resolved before anything changes, so an unknown code throws here and
            // leaves resources and _curLangType untouched.
            var removeUrls = GetAddUri(_curLangType);
            var addUrls = GetAddUri(language);

            UpdateLanguage(removeUrls, addUrls);

            _curLangType = language;
        }
        public static void StartWatch()
        {
            // Reads the file once before watching, so the stored language applies even if the file
            // never changes.
            Watcher_Changed(null, null);
            //监控文件是否变化。
            FileSystemWatcher watch = new FileSystemWatcher(LCTLanguageConfigPath, LCTLanguageConfigFile)
            {
                NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.CreationTime
            };
            watch.Created += Watcher_Changed;
            watch.Changed += Watcher_Changed;
            watch.EnableRaisingEvents = true;
        }

        private static List<string> GetAddUri(string langtype)
        {
            return languageResourceMap[langtype.ToLower()];
        }

        private static void UpdateLanguage(List<string> removeUrls, List<string> addUrls)
        {
            //找到要移除的ResourceDictionaries
            foreach (var item in System.Windows.Application.Current.Resources.MergedDictionaries.ToList())
            {
                // Matching is by exact absolute URI string, so only dictionaries loaded from this
                // language's map entries are removed.
                if (removeUrls.Contains(item.Source.AbsoluteUri))
                {
                    System.Windows.Application.Current.Resources.MergedDictionaries.Remove(item);
                }
            }
            addUrls.ForEach(url =>
            {
                // A URI that fails to load is skipped silently, and the other dictionary for that
                // language is still added.
                try
                {
                    #region 读取本地化资源字典并引用。
                    ResourceDictionary dictionary = new ResourceDictionary { Source = new Uri(url, UriKind.Absolute) };
                    Application.Current.Resources.MergedDictionaries.Add(dictionary);
                    #endregion
                }
                catch
                {

                }
            });

        }

        private static void Watcher_Changed(object sender, FileSystemEventArgs e)
        {
            var language = ReadLanguageFile();
            if (!string.IsNullOrEmpty(language))
            {
                // Watcher events arrive off the UI thread, so Invoke runs the switch on the
                // dispatcher and blocks until it finishes.
                Application.Current.Dispatcher.Invoke(new Action(() => SwitchLanguage(language)));
            }
        }

        private static string ReadLanguageFile()
        {
            int time = 0;
            // Ten attempts 200 ms apart, about two seconds in total, allow for the file being
            // briefly unreadable. After that, an empty string means no switch happens.
            while (time++ < 10)
            {
                try
                {
                    return File.ReadAllText(Path.Combine(LCTLanguageConfigPath, LCTLanguageConfigFile)).Trim();
                }
                catch (System.Exception)
                {
                    System.Threading.Thread.Sleep(200);
                }
            }
            return string.Empty;
        }
    }
}
