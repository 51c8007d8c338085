/*
 * Keeps three named secret settings encrypted in the stored file while the program works with
 * plain text in memory. The constructor hooks two events. After every load, each named value is
 * decrypted in place if it can be. Just before every save, each non-empty value is copied to
 * _plainValues and replaced by Base64 text protected with DPAPI for the current Windows user.
 * Until RestoreEncryptedSettings runs, readers of those properties get the encrypted text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace alleTia.Properties {

    /// <summary>
    /// 秘密の設定（パスワード等）は user.config に暗号化して保存する。
    /// Save の直前に暗号化した値に置き換え、Save の後に RestoreEncryptedSettings で元の値に戻す。
    /// </summary>
    internal sealed partial class Settings {

        /// <summary>
        /// 暗号化して保存する設定
        /// </summary>
        private static readonly string[] EncryptedSettingNames = { "teldeZaPassword", "AuthPassword", "MailBee" };

        /// <summary>
        /// Save の直前の平文の値（RestoreEncryptedSettings で戻す）
        /// </summary>
        private Dictionary<string, string> _plainValues = new Dictionary<string, string>();

        public Settings() {
            // Hooked in the constructor so the decryption also covers the first load, which
            // happens lazily on first property access.
            this.SettingsLoaded += new SettingsLoadedEventHandler(this.Settings_SettingsLoaded);
            this.SettingsSaving += new SettingsSavingEventHandler(this.Settings_SettingsSaving);
        }

        /// <summary>
        /// 暗号化された設定を平文に戻す（Save の後に呼ぶ）
        /// </summary>
        public void RestoreEncryptedSettings() {
            // Writes back only the names stored by the last save; a secret that was empty then was
            // never stored and is left untouched.
            foreach (KeyValuePair<string, string> item in this._plainValues) {
                this[item.Key] = item.Value;
            }
            // Clearing the dictionary makes a second call do nothing.
            this._plainValues.Clear();
        }

        private void Settings_SettingsLoaded(object sender, SettingsLoadedEventArgs e) {
            // 読み込んだ（Upgrade・Reload を含む）暗号文を平文にする。
            // 復号できない値（空や暗号化前の値）はそのまま使う。
            foreach (string name in EncryptedSettingNames) {
                // A null value from the indexer is passed on as is; TryDecrypt returns false for
                // it, so it stays null.
                string value = (string)this[name];
                string plain;
                if (TryDecrypt(value, out plain)) {
                    this[name] = plain;
                }
            }
        }

        private void Settings_SettingsSaving(object sender, CancelEventArgs e) {
            // 既定値のままの設定も値を書き出す。Mono は既定値のままの設定を空で書き出し、
            // 空の Color は Color.Empty として読み戻されるため。
            foreach (SettingsPropertyValue property in this.PropertyValues) {
                object value = property.PropertyValue;
                if (property.UsingDefaultValue) {
                    // Assigning the same value clears UsingDefaultValue, so the provider treats
                    // the setting as set and writes it out.
                    property.PropertyValue = value;
                }
            }

            // Cleared first so that values left over from a save whose restore was skipped are
            // never written back over newer ones.
            this._plainValues.Clear();
            foreach (string name in EncryptedSettingNames) {
                string value = (string)this[name];
                // 空の値は暗号化しない
                if (!string.IsNullOrEmpty(value)) {
                    this._plainValues[name] = value;
                    this[name] = Encrypt(value);
                }
            }
        }

        private static string Encrypt(string plain) {
            // UTF-8 bytes are protected with no extra entropy in CurrentUser scope, so only the
            // same Windows user can unprotect them. Base64 turns the bytes into a string setting.
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(plain), null, DataProtectionScope.CurrentUser));
        }

        private static bool TryDecrypt(string value, out string plain) {
            plain = null;
            // Nothing stored means nothing to decrypt; returning false leaves the value unchanged.
            if (string.IsNullOrEmpty(value)) {
                return false;
            }
            try {
                plain = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser));
                return true;
            }
            catch (FormatException) {
                return false;
            }
            catch (CryptographicException) {
                return false;
            }
        }
    }
}
