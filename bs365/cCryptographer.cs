using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace bs365
{
    /// <summary>
    /// Encrypts texts kept in the settings files (such as stored passwords) with AES; the key is
    /// derived from the name given to the constructor, so a text decrypts only with the same name.
    /// The result is base64 of a random IV followed by the cipher text.
    /// </summary>
    public class cCryptographer
    {
        #region Members

        private static readonly byte[] arrSalt = Encoding.ASCII.GetBytes("bs365.cCryptographer.Settings");
        private const int intIterations = 1000;
        private readonly byte[] arrKey;

        #endregion

        #region Constructor

        public cCryptographer(string strKeyName)
        {
            using (Rfc2898DeriveBytes objDerive = new Rfc2898DeriveBytes(strKeyName ?? "", arrSalt, intIterations))
            {
                arrKey = objDerive.GetBytes(32);
            }
        }

        #endregion

        #region Methods

        /// <summary>The encrypted form of a text; "" for an empty one.</summary>
        public string Encrypt(string strText)
        {
            if (!cCommonFunctions.LogAndCheck("Encrypt", "bs365.cCryptographer")) return "";
            try
            {
                if (string.IsNullOrEmpty(strText)) return "";
                using (Aes objAes = Aes.Create())
                {
                    objAes.Key = arrKey;
                    objAes.GenerateIV();
                    using (MemoryStream objStream = new MemoryStream())
                    {
                        objStream.Write(objAes.IV, 0, objAes.IV.Length);
                        using (CryptoStream objCrypto = new CryptoStream(objStream, objAes.CreateEncryptor(), CryptoStreamMode.Write))
                        {
                            byte[] arrText = Encoding.UTF8.GetBytes(strText);
                            objCrypto.Write(arrText, 0, arrText.Length);
                            objCrypto.FlushFinalBlock();
                        }
                        return Convert.ToBase64String(objStream.ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>The text of an encrypted form; "" for an empty one or one that does not decrypt with this key.</summary>
        public string Decrypt(string strEncrypted)
        {
            if (!cCommonFunctions.LogAndCheck("Decrypt", "bs365.cCryptographer")) return "";
            try
            {
                if (string.IsNullOrEmpty(strEncrypted)) return "";
                byte[] arrData = Convert.FromBase64String(strEncrypted);
                using (Aes objAes = Aes.Create())
                {
                    int intIVLength = objAes.BlockSize / 8;
                    if (arrData.Length <= intIVLength) return "";
                    byte[] arrIV = new byte[intIVLength];
                    Array.Copy(arrData, arrIV, intIVLength);
                    objAes.Key = arrKey;
                    objAes.IV = arrIV;
                    using (MemoryStream objStream = new MemoryStream())
                    {
                        using (CryptoStream objCrypto = new CryptoStream(objStream, objAes.CreateDecryptor(), CryptoStreamMode.Write))
                        {
                            objCrypto.Write(arrData, intIVLength, arrData.Length - intIVLength);
                            objCrypto.FlushFinalBlock();
                        }
                        return Encoding.UTF8.GetString(objStream.ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        #endregion
    }
}
