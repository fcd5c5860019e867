/*
 * Plain holder of four settable strings: a certificate file path, input data, encrypted data and
 * an envelope key.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace CysaTo.MobilPay
{
    public class Encrypt
    {
        public String X509CertificateFilePath { get; set; }
        public String Data { get; set; }
        public String EncryptedData { get; set; }
        public String EnvelopeKey { get; set; }
    }
}
