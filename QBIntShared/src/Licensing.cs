/*
 * Produces and reads signed, encrypted license files, and supplies the string encryption that the
 * settings code reuses. Generation builds a flat XML document of license fields and encrypts its
 * text into a single LData element under a new root. It then signs that document with an RSA
 * private key as an enveloped XML signature and writes it to disk. Reading runs the reverse path:
 * the signature is checked against the public key held in the resources, the LData text is
 * decrypted, and its child elements are copied into a LicenseData object. Encrypt and Decrypt must
 * derive the same key from CryptoKey, or neither can read the other's output.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Xml;
using System.Security.Cryptography.Xml;
using QBIntShared.Properties;

namespace QBIntShared
{
    public class Licensing
    {
        /// <summary>
        /// Encrypt and Decrypt both hash this text to form the TripleDES key. Changing it leaves
        /// every existing license payload and encrypted setting undecryptable, and Decrypt then
        /// hands the ciphertext back unchanged.
        /// </summary>
        private const string CryptoKey = "YOUR_CRYPTO_KEY";
        /// <summary>
        /// Holds the fields carried inside a license. ReadLicense fills it from decrypted XML and
        /// GenerateLicenseFile serializes it, so a new property needs a matching element name in
        /// both.
        /// </summary>
        public class LicenseData
        {
            private int m_LicenseCount;
            private string m_Company;
            private string m_Contact;
            private string m_GMLicense;
            private string m_Product;
            private bool m_Tie;

            /// <summary>
            /// These defaults survive into a read license for any element the payload lacks. For
            /// example, a payload without Tie or LicenseCount elements still yields TieToGMLicense
            /// true and LicenseCount 1.
            /// </summary>
            public LicenseData()
            {
                m_Product = "AlteRo 1.5";
                m_Tie = true;
                m_LicenseCount = 1;
                m_Company = string.Empty;
                m_Contact = string.Empty;
                m_GMLicense = string.Empty;
            }

            public int LicenseCount
            {
                get { return m_LicenseCount; }
                set { m_LicenseCount = value; }
            }

            public string Company
            {
                get { return m_Company; }
                set { m_Company = value; }
            }

            public string Contact
            {
                get { return m_Contact; }
                set { m_Contact = value; }
            }

            public string ProductName
            {
                get { return m_Product; }
                set { m_Product = value; }

            }
            public string GMLicense
            {
                get { return m_GMLicense; }
                set { m_GMLicense = value; }
            }

            public bool TieToGMLicense
            {
                get { return m_Tie; }
                set { m_Tie = value; }
            }
        }

        #region XML Helpers

        //Load license file into license object
        public LicenseData ReadLicense(string sFilePath)
        {
            LicenseData lData = new LicenseData();
            // Returns null for a missing file, a failed signature check or a document without an
            // LData element, so callers must treat null as having no valid license.
            if (File.Exists(sFilePath) == false)
            {
                return null;
            }
            // VerifyXml reads and parses the file on its own, so the file is parsed twice. Text
            // that is not well-formed XML throws from there rather than producing null.
            if (VerifyXml(sFilePath) == false)
            {
                return null;
            }

            //the license is good, read it in
            System.Xml.XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, the loader fetches no external DTDs or entities referenced by the
            // file.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(sFilePath);

            // The path is relative to the root, so only an LData element directly beneath the root
            // element is found.
            XmlNode nNode = xmlDoc.DocumentElement.SelectSingleNode("LData");
            if (nNode == null)
            {
                return null;
            }

            // When decryption fails, Decrypt returns the encrypted text itself, which LoadXml
            // rejects with an XmlException. A damaged payload therefore throws here instead of
            // returning null.
            string sDecrypted = Decrypt(nNode.InnerText);
            // Reloading the same document replaces the signed envelope with the decrypted payload,
            // whose children are the elements GenerateLicenseFile wrote.
            xmlDoc.LoadXml(sDecrypted);

            // this will be an unsorted list, so we need to check each node name manually
            foreach (XmlNode nData in xmlDoc.DocumentElement.ChildNodes)
            {
                // Unknown element names are skipped, and a repeated name overwrites the earlier
                // value, so the last occurrence wins.
                switch (nData.Name)
                {
                    case "Company":
                        lData.Company = nData.InnerText;
                        break;
                    case "Contact":
                        lData.Contact = nData.InnerText;
                        break;
                    case "LicenseCount":
                        // GenerateLicenseFile writes this with int.ToString, so a count of 5
                        // round-trips as the text "5". Non-numeric text throws FormatException.
                        lData.LicenseCount = Convert.ToInt32(nData.InnerText);
                        break;
                    case "GMLicense":
                        lData.GMLicense = nData.InnerText;
                        break;
                    case "Tie":
                        // Accepts the "True" or "False" text that bool.ToString writes, in any
                        // case. Other text throws FormatException.
                        lData.TieToGMLicense = Convert.ToBoolean(nData.InnerText);
                        break;
                    case "Product":
                        lData.ProductName = nData.InnerText;
                        break;

                }
            }

            return lData;
        }

        //Add a node to the xml document, standard patterned code - not proprietary to this file
        static void helpAddDataNode(XmlElement elParent, string sName, string sValue, bool bAddIfEmpty)
        {
            // With bAddIfEmpty false, a null or empty value produces no element at all, and
            // ReadLicense then keeps its default. Every caller in this class passes false.
            if (!string.IsNullOrEmpty(sValue) || bAddIfEmpty)
            {
                XmlElement xmlDataBuilder = elParent.OwnerDocument.CreateElement(sName);
                // Null can only reach this line when bAddIfEmpty is true; the element then gets
                // empty text.
                xmlDataBuilder.InnerText = (sValue == null) ? string.Empty : sValue;
                elParent.AppendChild(xmlDataBuilder);
            }
        }

        //This function write the license file - use this for the license generator
        public bool GenerateLicenseFile(string sEncKey, string sFilePath, LicenseData lData)
        {
            // sEncKey must be an RSA key in the XML form FromXmlString reads, and it must include
            // the private parameters, because it is used to sign.
            try
            {
                //build the xml
                XmlDocument xmlDataDoc = new XmlDocument();
                // The child element names added below are exactly the names ReadLicense switches
                // on.
                xmlDataDoc.LoadXml("<LData/>");
                helpAddDataNode(xmlDataDoc.DocumentElement, "Company", lData.Company, false);
                helpAddDataNode(xmlDataDoc.DocumentElement, "Contact", lData.Contact, false);
                helpAddDataNode(xmlDataDoc.DocumentElement, "GMLicense", lData.GMLicense, false);
                // Tie and LicenseCount always produce non-empty text, such as "True" and "1", so
                // they are always written even though empty values are skipped.
                helpAddDataNode(xmlDataDoc.DocumentElement, "Tie", lData.TieToGMLicense.ToString(), false);
                helpAddDataNode(xmlDataDoc.DocumentElement, "LicenseCount", lData.LicenseCount.ToString(), false);
                helpAddDataNode(xmlDataDoc.DocumentElement, "Product", lData.ProductName.ToString(), false);

                //encrypt the license nodes and create the document to sign
                XmlDocument xmlSignedDoc = new XmlDocument();
                // After signing, the outer document holds only the encrypted payload and the
                // Signature element. ReadLicense looks for LData directly beneath this root.
                xmlSignedDoc.LoadXml("<Computerese/>");
                // The whole serialized LData document, including its root tag, is encrypted. This
                // is what lets ReadLicense load the decrypted string as a document of its own.
                helpAddDataNode(xmlSignedDoc.DocumentElement, "LData", Encrypt(xmlDataDoc.OuterXml), false);

                //sign the file and we're good to go
                SignXml(sEncKey, sFilePath, xmlSignedDoc);
            }
            catch
            {
                // Any exception from building, encrypting, parsing the key or writing becomes
                // false, with no detail of the cause.
                return false;
            }

            return true;
        }

        // Sign an XML file. 
        // This document cannot be verified unless the verifying code has the key with which it was signed.
        public void SignXmlDocument(RSA key, XmlDocument doc)
        {
            // Create a SignedXml object.
            SignedXml signedXml = new SignedXml(doc);

            // Add the key to the SignedXml document
            signedXml.SigningKey = key;

            // Specify a canonicalization method
            signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigCanonicalizationUrl;

            // Create a reference to be signed
            Reference reference = new Reference("");

            //add an enveloped transformation to reference
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform(false));

            // Add the reference to the SignedXml object
            signedXml.AddReference(reference);

            // Compute the Signature
            signedXml.ComputeSignature();

            // Get the signature XML and add it to the document
            XmlElement xmlDigitalSignature = signedXml.GetXml();
            // The signature is appended only after ComputeSignature. The enveloped transform
            // leaves this Signature element out when the digest is checked, so appending it does
            // not disturb verification. Any other later edit to the document does.
            doc.DocumentElement.AppendChild(xmlDigitalSignature);
        }

        // Veirfy the signature of an XML file against an asymetric 
        // algorithm and return the result.
        public Boolean VerifyXmlDocument(RSA key, XmlDocument doc)
        {

            // Create a new SignedXml object and pass it
            // the XML document class.
            SignedXml signedXml = new SignedXml(doc);

            // Load the signature node.
            try
            {
                // Only the first Signature element in the XML-DSig namespace is used. If there is
                // none, the index yields null, LoadXml throws, and the catch reports false.
                XmlNode xNodeSign = doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0];
                signedXml.LoadXml((XmlElement)xNodeSign);
            }
            catch
            {
                // A missing or malformed signature element counts as a failed check rather than an
                // error.
                return false;
            }

            // Check the signature and return the result.
            return signedXml.CheckSignature(key);
        }

        //This function helps create an xml file by writing a string to the named file
        //NOTE: the outfile path is the full path - this means you have to Directory.CreateDirectory() to create your folder and
        //check for file existence if you're not overwriting
        public void StringToFile(string outfile, string data)
        {
            // File.CreateText creates or truncates the file and writes UTF-8, so the previous
            // content, including any older signature, is replaced.
            StreamWriter sw = File.CreateText(outfile);
            sw.Write(data);
            sw.Close();
        }

        //This function reads in an xml file as a string. 
        public string FileToString(string infile)
        {
            using (StreamReader sr = File.OpenText(infile))
            {
                return sr.ReadToEnd();
            }
        }

        //This function signs an xml file by taking the private key
        //and signing the file, then rewriting to that file.  Never for the public key.
        public void SignXml(string privateString, string xmlFile)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // The file is read fully into a string and closed before StringToFile reopens the same
            // path to overwrite it.
            doc.LoadXml(FileToString(xmlFile));
            RSA key = RSA.Create();
            // The key text must carry the private parameters. Signing with a public-only key
            // throws at ComputeSignature.
            key.FromXmlString(privateString);
            SignXmlDocument(key, doc);
            StringToFile(xmlFile, doc.OuterXml);
        }

        //This function signs an xml file by taking the private key
        //and signing the file, then rewriting to that file.  Never for the public key.
        public void SignXml(string privateString, string xmlFile, XmlDocument doc)
        {
            // Unlike the overload above, this one takes the document as given and never reads
            // xmlFile, which therefore need not exist yet. GenerateLicenseFile uses this form.
            RSA key = RSA.Create();
            key.FromXmlString(privateString);
            SignXmlDocument(key, doc);
            StringToFile(xmlFile, doc.OuterXml);
        }

        //This function checks the signature of a signed xml file, taking only the public key (I'm the client, so I only need to know who
        //signed it, I don't have the signer's private key, just their public key)
        public bool VerifyXml(string xmlFile)
        {
            // A missing file throws from FileToString and malformed XML throws from LoadXml. Only
            // an unreadable key, a missing signature or a failed check returns false.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(FileToString(xmlFile));
            RSA key = RSA.Create();
            try
            {
                // Only files signed with the private key that matches this resource key pass
                // verification.
                key.FromXmlString(Resources.publicKey);
            }
            catch (FormatException)
            {
                // A key that can't be read verifies nothing.
                return false;
            }
            return VerifyXmlDocument(key, doc);
        }
        #endregion

        #region Encryption

        //returns a base64 encoded, triple-DES encrypted string of the input text
        public string Encrypt(string toEncrypt)
        {
            byte[] key;
            byte[] plainText = System.Text.Encoding.UTF8.GetBytes(toEncrypt);

            MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();
            // MD5 yields 16 bytes from the CryptoKey text, which TripleDES accepts as a two-part
            // key. Decrypt repeats the same derivation to get the identical key.
            key = MD5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(CryptoKey));
            MD5.Clear();

            TripleDESCryptoServiceProvider TDES = new TripleDESCryptoServiceProvider();
            TDES.Key = key;
            // ECB uses no IV, so Decrypt needs nothing but the key to reverse the result. The same
            // input always yields the same output.
            TDES.Mode = CipherMode.ECB;
            // PKCS7 pads to the 8-byte block and always adds at least one byte. A 10-byte input
            // becomes 16 cipher bytes, or 24 Base64 characters, and an empty string becomes one
            // full 8-byte block, or 12 characters.
            TDES.Padding = PaddingMode.PKCS7;
            ICryptoTransform cryptoTransform = TDES.CreateEncryptor();

            byte[] enData = cryptoTransform.TransformFinalBlock(plainText, 0, plainText.Length);
            TDES.Clear();

            //return base64 encoded string
            return Convert.ToBase64String(enData, 0, enData.Length);
        }

        //returns a decrypted string for the input
        public string Decrypt(string cipherString)
        {
            // Null or empty input is returned as it is, without any decryption attempt.
            if (!string.IsNullOrEmpty(cipherString))
            {
                try
                {
                    byte[] key;
                    // Text that is not valid Base64 throws FormatException, which the general
                    // catch below handles.
                    byte[] DataToDecrypt = Convert.FromBase64String(cipherString);

                    MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();
                    key = MD5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(CryptoKey));
                    MD5.Clear();

                    TripleDESCryptoServiceProvider TDES = new TripleDESCryptoServiceProvider();
                    TDES.Key = key;
                    TDES.Mode = CipherMode.ECB;
                    TDES.Padding = PaddingMode.PKCS7;
                    ICryptoTransform cryptoTransform = TDES.CreateDecryptor();
                    byte[] results = cryptoTransform.TransformFinalBlock(DataToDecrypt, 0, DataToDecrypt.Length);
                    TDES.Clear();

                    // Decodes as UTF-8 to match the encoding Encrypt used.
                    return System.Text.Encoding.UTF8.GetString(results);
                }
                catch (CryptographicException)
                {
                    // A wrong key or bad padding ends here. Like every other failure, the input
                    // comes back unchanged, so callers see the ciphertext itself as the result.
                    return cipherString;
                }
                catch (Exception)
                {
                    return cipherString;
                }
            }
            else
                return cipherString;
        }
        #endregion
    }
}
