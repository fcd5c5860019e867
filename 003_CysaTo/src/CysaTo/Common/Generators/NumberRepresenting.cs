/*
 * Spells an amount of money out in words. The whole part and the cents each go through the
 * recursive ConvertNumber, and each is followed by a currency noun whose form FormIndex picks from
 * the table keyed by the culture string. The number words, the thousand, million and billion
 * nouns, and the joining "і" are Ukrainian whatever the currency key; only the currency nouns come
 * from the chosen row. The amount and currency are mutable fields, so SetAmount or SetCurrency
 * between ToString calls changes the next result. A currency key outside the table makes the
 * dictionary lookup throw KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CysaTo.Common.Extensions;
using JetBrains.Annotations;

namespace CysaTo.Common.Generators
{
    public class NumberRepresenting
    {
        /// <summary>
        /// Set from withSpaces; when false, ToString strips every space from its result.
        /// </summary>
        private readonly bool _capitalized;
        /// <summary>
        /// Set from withPreposition; when true, adds "з" before a noun whose count ends in 20 to
        /// 99.
        /// </summary>
        private readonly bool _appendCurrency;

        [NotNull]
        private readonly string[] _oNumbers;

        [NotNull]
        private readonly string[] _nNumbers;

        [NotNull]
        private readonly string[] _tNumber;

        [NotNull]
        private readonly Dictionary<int, string[]> _decades;

        [NotNull]
        private readonly Dictionary<string, string[]> _currencies;

        /// <summary>
        /// Read only by ToString, so a change through a setter applies to the next call.
        /// </summary>
        private decimal _d;
        private string _currency;
        
        /// <summary>
        /// The word tables are built per instance; the arguments only fill the fields that ToString
        /// reads.
        /// </summary>
        public NumberRepresenting(decimal amount, string currency, bool withSpaces = false, bool withPreposition = false)
        {
            // Masculine word for each digit, indexed by the digit; index 0 is empty.
            _oNumbers = new[]
            {
                "",
                "один",
                "два",
                "три",
                "чотири",
                "п’ять",
                "шість",
                "сім",
                "вісім",
                "дев’ять"
            };

            // Words for 10 to 19, indexed by the units digit.
            _nNumbers = new[]
            {
                "десять",
                "одинадцять",
                "дванадцять",
                "тринадцять",
                "чотирнадцять",
                "п’ятнадцять",
                "шістнадцять",
                "сімнадцять",
                "вісімнадцять",
                "дев’ятнадцять"
            };
            // Words for the tens, indexed by the tens digit; index 0 is empty.
            _tNumber = new[]
            {
                "",
                "десять",
                "двадцять",
                "тридцять",
                "сорок",
                "п’ятдесят",
                "шістдесят",
                "сімдесят",
                "вісімдесят",
                "дев’яносто"
            };

            // ConvertNumber looks entries up by digit count. Key 3 holds the hundreds words by
            // leading digit; keys 4, 7 and 10 hold the one, few and many forms of the word after
            // the leading digit. Entry 0 holds the feminine forms of one and two.
            _decades = new Dictionary<int, string[]>
            {
                {0, new[] {"", "одна", "дві"}},
                {3, new[] {"", "сто", "двісті", "триста", "чотириста", "п’ятсот", "шістсот", "сімсот", "вісімсот", "дев’ятсот"}},
                {4, new[] {"тисяча", "тисячі", "тисяч"}},
                {7, new[] {"мільйон", "мільйони", "мільйонів"}},
                {10, new[] {"мільярд", "мільярди", "мільярдів"}},
                {13, new[] {"тринадцять тисяч", "тринадцять тисяч"}},
                {19, new[] {"один мільйон", "два мільйона"}}
            };

            // ToString reads these by index: 0 to 2 are the one, few and many forms of the whole
            // unit, 3 to 5 those of the cents.
            _currencies = new Dictionary<string, string[]>
            {
                {
                    "uk-UA",
                    new[]
                    {"гривня", "гривні", "гривень", "копійка", "копійки", "копійок"}
                },
                {
                    "en-US",
                    new[] {"dollar", "dollars", "dollars", "cent", "cents", "cents"}
                },
                {
                    "ru-RU",
                    new[] {"рубль", "рубля", "рублей", "копейка", "копейки", "копеек"}
                }
            };

            _d = amount;
            _currency = currency;
            _capitalized = withSpaces;
            _appendCurrency = withPreposition;
        }

        public void SetAmount(decimal amount)
        {
            _d = amount;
        }

        public void SetCurrency(string currency)
        {
            _currency = currency;
        }

        /// <summary>
        /// For 1234.56 with "uk-UA" and spaces kept, the whole part gives "одна тисяча двісті
        /// тридцять чотири гривні" and the cents give "п’ятдесят шість копійок", joined by "і".
        /// </summary>
        public override string ToString()
        {
            // The fraction is scaled by 100 and truncated, not rounded, so 5.999 gives 99 cents;
            // Math.Abs turns the -50 from -5.5 into 50.
            var remains = Math.Abs((int)((_d - (long)_d) * 100));
            // Casting to long drops the fraction toward zero, so -3.7 becomes -3.
            var number = (long)_d;
            var sb = new StringBuilder();

            // Passing false makes a final one or two feminine, so 21 ends in "одна"; zero writes
            // an empty word, which leaves just the noun "гривень".
            ConvertNumber(number, number, sb, false);
            sb.Append(" ");

            // The preposition goes between the number and the noun only when the last two digits
            // are 20 to 99, so 25 gets it and 105 does not.
            if (_appendCurrency
                && number % 100 >= 20
                && number % 100 <= 99)
                sb.Append("з ");

            // The last digits choose the form: 1 and 21 take the one form, 2 and 22 the few form.
            sb.Append(_currencies[_currency][FormIndex(number)]);

            // With no cents the result ends after the whole-unit noun; dropping spaces here and
            // below runs all the words together.
            if (remains <= 0) 
                return _capitalized 
                    ? sb.ToString() 
                    : sb.ToString().Replace(" ", string.Empty);

            // The cents use a separate, empty builder so that their first word gets no leading
            // space from ConvertNumber.
            var copeek = new StringBuilder();
            ConvertNumber(remains, remains, copeek, false);
            copeek.Append(" ");

            if (_appendCurrency
                && remains % 100 >= 20
                && remains % 100 <= 99)
                copeek.Append("з ");

            // Offset 3 moves to the cent forms: 1 cent gives index 3, 3 cents index 4 and 10 cents
            // index 5.
            copeek.Append(_currencies[_currency][3 + FormIndex(remains)]);

            // The cents phrase is joined to the whole part with "і" between single spaces.
            sb.AppendFormat(" {0} {1}", "і", copeek);
            return _capitalized 
                ? sb.ToString() 
                : sb.ToString().Replace(" ", string.Empty);
        }

        /// <summary>
        /// Appends the words for n by writing its leading digit or group and then recursing on the
        /// rest. isMask is true for the count of millions and billions, which takes the masculine
        /// один and два; elsewhere one and two are feminine. Negative n writes nothing.
        /// </summary>
        private void ConvertNumber(long n,long c, StringBuilder sb, bool isMask)
        {
            if (n < 0) return;

            // Handles a one-digit n, either the whole number or the last digit left after the
            // larger groups.
            if (n < 10)
            {
                var decimals = (int) n;

                // In a builder that already holds words, a zero digit writes nothing, so 30 stays
                // "тридцять"; any other digit gets a separating space first.
                if (sb.Length > 0)
                {
                    if (decimals <= 0)
                        return;

                    if (c%100 > 20 && c%100 <= 99 || c > 10)
                        sb.Append(" ");
                    else sb.Append(" ");
                }

                // A lone 0 appends an empty string.
                sb.Append(decimals <= 2 && !isMask ? _decades[0][decimals] : _oNumbers[decimals]);
                return;
            }

            // Each of 10 to 19 is a single word found by its units digit; 13 gives index 3,
            // "тринадцять".
            if (n < 20)
            {
                var decimals = (int) (n%10);
                if (sb.Length > 0)
                    if (decimals > 0 && c < 100)
                        sb.Append(" ");
                    else sb.Append(" ");

                sb.Append(_nNumbers[decimals]);
                return;
            }

            // From here n is at least 20. The length picks the case and dec is the leading digit,
            // which is then removed from n: 345 gives dec 3 and n 45.
            var lenght = n.NumberOfDigits();
            var dec = (int) (n/(long) Math.Pow(10, lenght - 1));
            n = (long) (n - dec*Math.Pow(10, lenght - 1));

            switch (lenght)
            {
                case 2:
                    if (dec != 0)
                    {
                        if (sb.Length > 0)
                            sb.Append(" ");
                        sb.Append(_tNumber[dec]);
                    }

                    break;
                // Hundreds take one word from key 3; dec 2 gives "двісті".
                case 3:
                    if (sb.Length > 0)
                        sb.Append(" ");
                    sb.Append(_decades[lenght][dec]);
                    break;
                // The leading digit counts thousands, millions or billions.
                case 4:
                case 7:
                case 10:
                    // Only the leading digit is spelled, in the masculine for millions and
                    // billions; 1000000 gives "один мільйон", after which the remaining 0 writes
                    // nothing.
                    ConvertNumber(dec, c, sb, lenght > 4);
                    // The noun form follows the count, so 2 million takes index 1, "мільйони".
                    sb.AppendFormat(" {0}", _decades[lenght][FormIndex(dec)]);
                    break;
                // With five digits, the leading two form the thousands count: for 12345, dec 1 and
                // digit 2 give "дванадцять тисяч", and n drops from 2345 to 345.
                case 5:
                    var digit = (int) (n/(long) Math.Pow(10, lenght - 2));
                    ConvertNumber((dec*10) + digit, c, sb, false);
                    sb.AppendFormat(" {0}", _decades[4][FormIndex((dec*10) + digit)]);
                    // When the second digit is 0, as in 10345, n is already below 1000 and stays
                    // as it is.
                    if (n > 999)
                        n = (long) (n - digit*Math.Pow(10, lenght - 2));
                    break;
                // With six digits, the leading three form the thousands count, so 123456 writes
                // "сто двадцять три тисячі" and continues with 456.
                case 6:
                    var first = (int) (n/(long) Math.Pow(10, lenght - 2));
                    n = (long) (n - first*Math.Pow(10, lenght - 2));
                    var second = (int) (n/(long) Math.Pow(10, lenght - 3));
                    ConvertNumber((dec*100) + (first*10) + second, c, sb, false);
                    sb.AppendFormat(" {0}", _decades[4][FormIndex((dec*100) + (first*10) + second)]);
                    if (n > 999)
                        n = (long) (n - second*Math.Pow(10, lenght - 3));

                    break;
                // The eight- and nine-digit cases follow the five- and six-digit ones for
                // millions, with the count spelled in the masculine.
                case 8:
                    var dgs = (int) (n/(long) Math.Pow(10, lenght - 2));
                    ConvertNumber((dec*10) + dgs, c, sb, true);
                    sb.AppendFormat(" {0}", _decades[7][FormIndex((dec*10) + dgs)]);
                    if (n > 999999)
                        n = (long) (n - dgs*Math.Pow(10, lenght - 2));
                    break;
                case 9:
                    var first1 = (int) (n/(long) Math.Pow(10, lenght - 2));
                    n = (long) (n - first1*Math.Pow(10, lenght - 2));
                    var second1 = (int) (n/(long) Math.Pow(10, lenght - 3));
                    ConvertNumber((dec*100) + (first1*10) + second1, c, sb, true);
                    sb.AppendFormat(" {0}", _decades[7][FormIndex((dec*100) + (first1*10) + second1)]);
                    if (n > 999999)
                        n = (long) (n - second1*Math.Pow(10, lenght - 3));
                    break;
            }

            // The remainder below the group just written is spelled last, with the caller's
            // isMask.
            ConvertNumber(n, c, sb, isMask);
        }

        /// <summary>
        /// The form a count takes: 0 for one (1, 21), 1 for few (2–4, 22) and 2 for many (0, 5–20,
        /// 111 and the like).
        /// </summary>
        private static int FormIndex(long n)
        {
            // For 112, the last two digits 12 fall in 11 to 14 and give 2; 22 gives 1 and 31 gives
            // 0.
            if (n % 100 >= 11 && n % 100 <= 14 || n % 10 == 0 || n % 10 >= 5)
                return 2;
            return n % 10 == 1 ? 0 : 1;
        }
    }
}
