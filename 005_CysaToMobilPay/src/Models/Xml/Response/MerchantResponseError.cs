namespace CysaTo.MobilPay.Models.Xml.Response
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Failed response from merchant site
    /// 
    /// If some error has occured or the request cannot get processed, then the PLATFORM will get an error reply. This reply format is the same as the ABNORMAL reply sent by MERCHANT 
    /// but this time adding on attribute describing the error type and description.
    /// 
    /// <error_code> "element describe error( with values between 100 and 175) "
    /// 99 general error
    /// 100 the secret word is wrong 
    /// 101 malformed signed confirm tag ( confirm tag has wrong _attributes/ some attributes are missing )
    /// 102 transaction currency not supported 
    /// 103 first installement is smaller than value order 
    /// 104 currency order is different from curency rates
    /// 105 XML file is not sent 
    /// 110 Invalid cardholder ( wrong or inactive )
    /// 111 CA transaction was detected ( no cash transaction accepted by the bank and no credit card transaction accepted by MerchantProfile)
    /// 112 supplier amount exceed a maximum value (merchant)
    /// 113 supplier invalid or inactive
    /// 114 split delegate invalid or inactive
    /// 115 too many split attempt
    /// 116 max cash exceed( the account has sold more than the theshold agreed by the bank)
    /// 120 the transaction was initiated on an IP with suspicious parameters
    /// 121 the credit-card was stolen and use for fraud purposes
    /// 122 the request is sent from a client faulty or stolen
    /// 126 this auth token was not found
    /// 127 in the 24 hours there was exceed a number of maximum 3 failed payment monkeys
    /// 130 in the last 24 hours there were used more creditcards than agreed
    /// 131 this account secret key is no active anymore
    /// 140 all the problems related with the database like there is no space on hard disk or it is disconnect from the servert
    /// 150 error from the banks ( as a general message)
    /// 175 transaction exceed the maximum amounts established
    /// <error_code>
    /// Just as for the positive response, this structure can be used as required.
    /// </summary>
    [Serializable()]
    [XmlRoot("crc")]
    public class MerchantResponseError : MerchantResponseSuccess
    {
        /// <summary>
        /// Type of an error.
        /// 
        /// We take this error code from MobilPay system and provide it back to merchant according on what kind he expects to get (XML or URL)
        /// </summary>
        [XmlAttribute("error_type")]
        public int ErrorType { get; set; }

        /// <summary>
        /// If ErrorType is <see cref="ErrorMessage.TYPE_PERMANENT" /> (permanent), then it will be sent as is. If ErrorType is <see cref="ErrorMessage.TYPE_TEMPORARY" /> (temporary), then
        /// it should be taken from merchant related error codes defined at this class
        /// </summary>
        [XmlAttribute("error_code")]
        public int ErrorCode { get; set; }
    }
}
