using System.Collections.Generic;
using UnityEngine;

namespace Acme.Localization.Controllers
{
    /// <summary>
    /// Texts by domain and key from the Localization text resource, one "domain/key=text" a line.
    /// A missing key gives back its "domain/key" id.
    /// </summary>
    public class LocalizationManager
    {
        private const string Resource = "Localization";

        private readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

        public LocalizationManager()
        {
            foreach (var line in Resources.Load<TextAsset>(Resource).text.Split('\n'))
            {
                int separator = line.IndexOf('=');

                if (separator > 0)
                {
                    _texts[line.Substring(0, separator)] = line.Substring(separator + 1).TrimEnd('\r');
                }
            }
        }

        public string Get(string domain, string key)
        {
            string id = domain + "/" + key;
            string text;

            return _texts.TryGetValue(id, out text) ? text : id;
        }
    }
}
