/*
 * Converts a string into a reversible text form and back. EncodeString moves the first character
 * to the end, writes each character's code as decimal digits preceded by a one-digit count, and
 * shifts every digit character down by 15. DecodeString and TranslatePwd undo these steps in
 * reverse order. For "ab", the rotated "ba" gives "298297", which becomes "#*)#*(". TranslatePwd
 * also skips '\0' characters and catches parse errors, while DecodeString lets them throw.
 */
using System.Diagnostics;

namespace Daldara.BizPeri.Common.Utility
{
    public class EncodeTools
    {
        #region        加密算法
        #region        加密函数
        /// <summary>
        /// 加密函数
        /// </summary>
        /// <returns>加密后的字符串</returns>
        public static string EncodeString(string strInput, bool ReplaceSingleQuotes)
        {
            // An empty input returns an empty string, because the Substring(1) call below would
            // throw on it.
            if (strInput.Length == 0)
            {
                return "";
            }
            string strOut = "";
            // Rotates left by one, so "abc" becomes "bca"; a single character stays the same.
            string strTemp = strInput.Substring(1);
            strTemp += strInput[0];

            string strCode, strField;
            int nCode;
            foreach (char c in strTemp)
            {
                nCode = c;
                strCode = string.Format("{0}", nCode);
                // A char code is at most 65535, so its digit count always fits in one prefix
                // digit; for example, 97 becomes "297".
                strField = string.Format("{0}", strCode.Length) + strCode;
                strOut += strField;
            }


            strTemp = strOut;
            strOut = "";
            foreach (char c in strTemp)
            {
                // Digits '0' to '9' become '!' to '*', and '6' becomes a single quote, which is
                // why ReplaceSingleQuotes can double each one. DecodeString reads characters one
                // by one, so it expects the undoubled form.
                nCode = c - 15;
                strOut += (char)nCode;
            }
            if (ReplaceSingleQuotes)
            {
                strOut = strOut.Replace("'", "''");
            }
            return strOut;
        }
        #endregion

        #region        专用于登陆页的解密
        /// <summary>
        /// 登陆页专用的解密函数
        /// </summary>
        public static string TranslatePwd(string strPas)
        {
            string strOut = "";
            try
            {
                char[] TestArray = strPas.ToCharArray();
                string St = "";
                string Strout = "";
                int now = 0;
                for (int i = 0; i < TestArray.Length; i++)
                {
                    // Null characters are dropped before each remaining character is shifted back
                    // up by 15.
                    if (TestArray[i].ToString() != "\0")
                    {
                        St += (char)(TestArray[i] + 15);
                    }
                }
                char[] TemArray = St.ToCharArray();
                St = "";
                for (int i = 0; i < TemArray.Length; i++)
                {
                    Strout = "";
                    St = TemArray[i].ToString();
                    // Each field starts with its digit count k, and the next k characters hold the
                    // code. Setting i to the field's last index lets the loop's i++ land on the
                    // next count.
                    int k = int.Parse(St);
                    now = i;
                    for (; now < i + k; now++)
                    {
                        if (now < i + k)
                        {
                            Strout = Strout + TemArray[now + 1];//这个地方只能取出来表示数字的字符，比如要表示97，编码后是29797，那么Strout=97
                        }
                    }
                    i = now;
                    //这个地方是为了解码用的
                    if (now + 1 >= TemArray.Length)
                    {
                        // The last field holds the original first character, so it goes to the
                        // front; all other fields are appended in order.
                        strOut = ((char)int.Parse(Strout)).ToString() + strOut;
                    }
                    else
                    {
                        strOut = strOut + ((char)int.Parse(Strout)).ToString();
                    }
                }
            }
            catch (System.Exception ex)
            {
                // A non-digit or a truncated field stops decoding, and the characters decoded so
                // far are returned.
                Trace.WriteLine(ex);
            }
            return strOut;
        }
        #endregion
        #endregion

        #region        解密算法
        /// <summary>
        /// 解密函数
        /// </summary>
        /// <returns>解密后的字符串</returns>
        public static string DecodeString(string strInput)
        {
            if (strInput.Length == 0)
            {
                return "";
            }
            string strOut;
            string strTemp = "";
            string strJoined;
            int nCode;
            int nPos, nDigits;
            foreach (char c in strInput)
            {
                // Undoes the shift by 15, giving back the plain digit string.
                strTemp += (char)(c + 15);
            }

            //解码
            strJoined = "";
            for (nPos = 0; nPos < strTemp.Length; nPos++)
            {
                nDigits = int.Parse(strTemp[nPos].ToString());
                //取出下一个字符的值
                string strtmp = strTemp.Substring(nPos + 1, nDigits);
                nPos += nDigits;
                nCode = int.Parse(strtmp);
                strJoined += (char)nCode;
            }

            //将连接的最后一个字符移到第一位
            strTemp = strJoined.Substring(0, strJoined.Length - 1);
            strOut = strJoined[strJoined.Length - 1].ToString();
            strOut += strTemp;

            return strOut;
        }
        #endregion
    }
}
