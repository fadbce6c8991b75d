/*
 * Loads a list of named settings from a subscription XML file into a static name-to-value
 * dictionary. InitSettings places the file in the app data sessionSE folder, either copied from a
 * file of the same name in the install directory or downloaded, then checks its trust status and
 * deserializes it into SystemUpdateSubscription. GetSetting reads the dictionary, so it returns
 * empty strings until InitSettings has succeeded once. All state is static and shared by every
 * caller.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using Rendavan.Util.Log;
using System.Collections.Generic;
using System.Linq;
using Rendavan.Environment;
using Telrevex.FileDownloader;
using Rendavan.FileDownloader;
using Lenovo.CertificateValidation;

namespace Rendavan.Util
{
    public class SubscriptionFile
    {
        /// <summary>
        /// populate setting file into Settings object
        /// </summary>
        /// <returns>
        /// return true: successfully populate
        /// return false: fail to download or parse setting file.
        /// </returns>
        static private RendavanLogger rendavanLogger = RendavanLogger.Instance;
        /// <summary>
        /// Filled only by ParseSubscription, which clears it right after a successful deserialize;
        /// a run that fails before that point leaves the earlier contents in place.
        /// </summary>
        static private Dictionary<string, string> settings = new Dictionary<string, string>();
        /// <summary>
        /// Joined by plain concatenation, so the result lies inside the app data folder only when
        /// GetAppDataFolder ends with a separator.
        /// </summary>
        static string destinationSubscription = EnvironmentManager.GetAppDataFolder() + @"sessionSE\systemupdatesubscription.xml";

        public static bool InitSettings()
        {
            bool result = false;
            try
            {
                // The file is parsed only when the copy or download reported success and the file
                // is present; any exception, including one from File.Delete, ends in a log entry
                // and false.
                result = DownloadSubscription();
                if (result && File.Exists(destinationSubscription))
                {
                    result = ParseSubscription(destinationSubscription);
                }
            }
            catch (Exception e)
            {
                rendavanLogger.Info("Init settings from subscription got exception:" + e.Message);
            }
            return result;
        }

        public static string GetSetting(string settingName)
        {
            string result = string.Empty;
            try
            {
                if (settings != null)
                {
                    // A missing key throws KeyNotFoundException and a null name throws too; both
                    // are caught below, so the caller gets string.Empty after a log entry.
                    result = settings[settingName];
                }
            }
            catch(Exception e)
            {
                rendavanLogger.Info(string.Format("got exception when try to get {0} setting, exception is {1}", settingName, e.Message));
            }
            return result;
        }

        #region private function
        private static bool DownloadSubscription()
        {
            bool result = false;
            // Removing the old copy first keeps a file from an earlier session from being parsed
            // when this run fails.
            File.Delete(destinationSubscription);
            // Check test subscription file
            string localSubFile = EnvironmentManager.InstallDirectory + "systemupdatesubscription.xml";
            // A file in the install directory takes precedence over the download and is copied
            // over the destination.
            if (File.Exists(localSubFile))
            {
                rendavanLogger.Info("Found test subscription file");
                File.Copy(localSubFile, destinationSubscription, true);
                if (File.Exists(destinationSubscription))
                {
                    result = true;
                }
            }
            else
            {
                FileToDownloadBean subscriptionFile = new FileToDownloadBean();
                try
                {
                    subscriptionFile.ServerPath = "https://download.vendor.example/systemupdate/systemupdatesubscription.xml";
                    subscriptionFile.LocalPath = destinationSubscription;
                    if (File.Exists(subscriptionFile.LocalPath)) { File.Delete(subscriptionFile.LocalPath); }
                    GeneralDownloader downloader = new GeneralDownloader();
                    downloader.Download(subscriptionFile);
                    // Only the Failed status counts as failure; InitSettings still checks that the
                    // file exists before parsing.
                    if (subscriptionFile.Status != DownloadStatus.Failed)
                    {
                        rendavanLogger.Info("Download Subscription file successful");
                        result = true;
                    }
                }
                catch (Exception e)
                {
                    rendavanLogger.Info("Download Subscription file fail, exception:" + e.Message);
                }
            }
            return result;
        }
        private static bool ParseSubscription(string filePath)
        {
            bool result = false;
            try
            {
                XMLFileValidator validator = new XMLFileValidator();
                // Only TRUSTED leads to deserializing; any other status is logged and returns
                // false.
                TrustStatus status = validator.GetTrustStatus(filePath);
                if (status == TrustStatus.TRUSTED)
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(SystemUpdateSubscription));
                    using FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    SystemUpdateSubscription subscription = (SystemUpdateSubscription)xmlSerializer.Deserialize(fs);
                    // A file with no SettingList yields false and leaves the dictionary untouched.
                    if (subscription != null && subscription.settings != null)
                    {
                        settings.Clear();
                        foreach (Setting setting in subscription.settings)
                        {
                            // When a key repeats, the first value in the file wins.
                            if (!settings.Keys.Contains(setting.Key))  // No duplicate setting
                            {
                                settings.Add(setting.Key, setting.Value);
                            }
                        }
                        result = true;
                    }
                }
                else
                {
                    rendavanLogger.Info(String.Format("Validate subscription file failed, Status is:{0}", status.ToString()));
                }

            }
            catch(Exception e)
            {
                rendavanLogger.Info("Parse subscription file exception:" + e.Message);
            }
            return result;
        }
        #endregion
    }


    /// <summary>
    /// Maps the root element, named after the class since no root name is given, with a dateCreated
    /// attribute and a SettingList of Setting elements.
    /// </summary>
    public class SystemUpdateSubscription
    {
        [XmlAttribute("dateCreated")]
        public String CreatedDate { get; set; }
        [XmlArray("SettingList"), XmlArrayItem("Setting")]
        public Setting[] settings { get; set; }
    }

    /// <summary>
    /// Each Setting element carries its name in the key attribute and its value as the element's
    /// text.
    /// </summary>
    public class Setting
    {
        [XmlAttribute("key")]
        public String Key { get; set; }
        [XmlText]
        public String Value { get; set; }
    }
}
