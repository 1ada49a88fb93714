/*
 * Masks sensitive words in text in two ways. The static FilterSensitiveWords checks the text two
 * characters at a time against one config text and replaces each hit with asterisks. FilterHelper
 * loads a word list from a file into buckets keyed by first character. It then scans the text, and
 * at each position tries the remainders in that position's bucket, skipping over characters that
 * are neither CJK ideographs, digits nor ASCII letters. Each hit is replaced with a chosen
 * character and recorded in IllegalWords. WordGroup holds one bucket's remainders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class FilterSensitiveTools
{

    /// <summary>
    /// Cached config text, shared by all calls; it is loaded on first use and loaded again on any
    /// call while it is still empty.
    /// </summary>
    private static string content;


    public static string FilterSensitiveWords(string word)
    {
        

        if (String.IsNullOrEmpty(content))
        {
            content = MonoSingleton<ModuleManager>.Instance.resManager.LoadConfig("敏感词");
        }

        string result = "";

    
        // Steps in pairs from offsets 0, 2, 4. For "abcde" it checks "ab", then "cd", then the
        // lone "e". Each pair found anywhere in content becomes "**", so a match counts only when
        // the pair lines up with this step.
        for (int i = 0; i < word.Length;i+=2)
        {
            // Only reached for the last character of an odd-length word, which is checked and
            // masked on its own.
            if (i == word.Length-1)
            {
                if (content.Contains(word[i].ToString()))
                {
                    result += "*";
                }
                else
                {
                    result += word[i].ToString();
                }
            }
            else if (content.Contains(word[i].ToString() + word[i + 1].ToString()))
            {
                result += "**";
            }
            else
            {
                result += (word[i].ToString() + word[i + 1].ToString());
            }

        }

        return result;
    }

    /// <summary>
    /// To use it, set DictionaryPath and SourctText, then call Filter. It returns the masked text,
    /// and the matched original fragments build up in IllegalWords.
    /// </summary>
    public class FilterHelper
    {
        /// <summary>
        /// Start of the current candidate match in the source; Filter keeps it equal to its loop
        /// index i.
        /// </summary>
        private int cursor;
        /// <summary>
        /// Set by Check: the number of characters after cursor that a match covers, skipped
        /// separators included. The masked span is wordlenght + 1 characters long.
        /// </summary>
        private int wordlenght;
        private int nextCursor;
        private string dictionaryPath = string.Empty;
        /// <summary>
        /// One slot per char code. The index is a word's first character, and the slot holds the
        /// rest of every dictionary word starting with it.
        /// </summary>
        private WordGroup[] MEMORYLEXICON = new WordGroup[65535];
        private string sourctText = string.Empty;
        // The text as the dictionary was stored, half-width and lower case; set once by Filter.
        private string dbcText = string.Empty;
        /// <summary>
        /// Nothing clears this list, so it keeps growing across repeated Filter calls.
        /// </summary>
        private List<string> illegalWords = new List<string>();

        public FilterHelper() { }

        public FilterHelper(string dictionaryPath)
        {
            this.dictionaryPath = dictionaryPath;
        }

        /// <summary>
        /// 字典文件路径
        /// </summary>
        public string DictionaryPath
        {
            get { return dictionaryPath; }
            set { dictionaryPath = value; }
        }

        /// <summary>
        /// 原文（需要进行替换的文字）
        /// </summary>
        public string SourctText
        {
            get { return sourctText; }
            set { sourctText = value; }
        }

        /// <summary>
        /// 非法词列表
        /// </summary>
        public List<string> IllegalWords
        {
            get { return illegalWords; }
        }

        /// <summary>
        /// 判断是否是汉字
        /// </summary>
        private bool isCHS(char character)
        {
            int index = character;
            // 19968 to 40869 is U+4E00 to U+9FA5, the main CJK Unified Ideographs block.
            if (index >= 19968 && index <= 40869)
                return true;
            return false;
        }

        /// <summary>
        /// 判断是否是数字
        /// </summary>
        private bool isNum(char character)
        {
            int index = character;
            if (index >= 48 && index <= 57)
                return true;
            return false;
        }

        /// <summary>
        /// 判断是否是字母
        /// </summary>
        private bool isAlphabet(char character)
        {
            int index = character;
            if ((index >= 97 && index <= 122) || (index >= 65 && index <= 90))
                return true;
            return false;
        }

        /// <summary>
        /// 转全角为半角
        /// </summary>
        private string ToDBC(string input)
        {
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == 12288) //判断是否为全角空格
                {
                    c[i] = (char)32;
                }
                else if (c[i] > 65280 && c[i] < 65375)
                {
                    c[i] = (char)(c[i] - 65248);
                }
            }
            // The result is lower-cased, and dictionary lines go through the same conversion, so
            // matching ignores case and width.
            return new string(c).ToLower();
        }

        /// <summary>
        /// 加载字典文本文件
        /// </summary>
        private void LoadDictionary()
        {
            // With an empty path the lexicon is left untouched, keeping whatever an earlier load
            // put there.
            if (DictionaryPath != string.Empty)
            {
                //加载字典文本文件
                List<string> linestr = new List<string>();
                Array.Clear(MEMORYLEXICON, 0, MEMORYLEXICON.Length);

                // Read with the system's default encoding, so the file has to be saved in that
                // encoding for its characters to match.
                string[] Lines = System.IO.File.ReadAllLines(DictionaryPath, Encoding.Default);

                foreach (string item in Lines)
                {
                    string target = ToDBC(item);
                    linestr.Add(target);
                }

                //给重名短语排序
                Comparison<string> comparison = (key1, key2) =>
                {
                    return key1.CompareTo(key2);
                };
                linestr.Sort(comparison);

                //清理相同单词，重名单词不影响语料库
                for (int i = linestr.Count - 1; i > 0; i--)
                {
                    if (linestr[i].ToString() == linestr[i - 1].ToString())
                    {
                        linestr.RemoveAt(i);
                    }
                }

                //把排序后的短语添加到语料库
                foreach (string line in linestr)
                {
                    // Blank lines are skipped. A single-character word such as "x" still adds an
                    // empty remainder to bucket 'x', which Filter treats as a one-character match.
                    if (line.Length > 0)
                    {
                        // For the line "abc", bucket 'a' receives "bc".
                        WordGroup wordGroup = MEMORYLEXICON[line[0]];
                        if (wordGroup == null)
                        {
                            wordGroup = new WordGroup();
                            MEMORYLEXICON[line[0]] = wordGroup;
                        }
                        wordGroup.Add(line.Substring(1));
                    }
                }
            }
        }

        /// <summary>
        /// 验证是否匹配
        /// </summary>
        private bool Check(string blackWord)
        {
            // Tries to match blackWord, a remainder, right after cursor. For source "a-b" and
            // remainder "b" at cursor 0: '-' is skipped (addtemp 1, wordlenght 1), 'b' matches at
            // index 2, and wordlenght ends at 2, giving a three-character span.
            wordlenght = 0;
            nextCursor = cursor + 1;
            bool result = false;

            //开始遍历非法词的逐个字符，验证原文是否包含非法词组
            for (int i = 0; i < blackWord.Length; i++)
            {
                int addtemp = 0;
                // Running out of source text before the remainder is fully matched means no match.
                if (nextCursor >= sourctText.Length)
                {
                    result = false;
                    break;
                }

                //判断下一个字符是否是特殊字符
                for (int j = nextCursor; j < sourctText.Length; j++)
                {
                    if (isCHS(dbcText[j]) || isNum(dbcText[j]) || isAlphabet(dbcText[j]))
                        break;
                    else
                    {
                        addtemp++;
                        // Stops counting when the skip would reach the end of the text; the check
                        // below then fails the match.
                        if (nextCursor + addtemp >= sourctText.Length)
                            break;
                        wordlenght++;
                    }
                }

                //判断原文的下一个字符是否匹配非法词的下一个字符，如果没找到则指针回到下一个文字，继续遍历
                if (nextCursor + addtemp >= dbcText.Length || blackWord[i] != dbcText[nextCursor + addtemp])
                {
                    result = false;
                    break;
                }
                else
                {
                    result = true;
                }

                //如果匹配下一个位置则进链移位
                nextCursor = nextCursor + 1 + addtemp;
                wordlenght++;
            }
            return result;
        }

        /// <summary>
        /// 开始语料库替换
        /// </summary>
        public string Filter(char replaceChar)
        {
            // The dictionary file is read again and the lexicon rebuilt on every call.
            LoadDictionary();

            if (sourctText != string.Empty)
            {
                cursor = 0;
                // Lookups and comparisons use the half-width lower-case copy, but output is built
                // from the original characters, so text that is not masked keeps its original
                // form.
                dbcText = ToDBC(sourctText);
                char[] sourctchar = sourctText.ToCharArray();
                for (int i = 0; i < SourctText.Length; i++)
                {
                    //在词典中寻找每个字符，看是否是非法词汇的开始
                    WordGroup wordGroup = MEMORYLEXICON[dbcText[i]];

                    if (wordGroup != null)
                    {
                        //遍历，找到所有非法词
                        for (int j = 0; j < wordGroup.Count(); j++)
                        {
                            string item = wordGroup.GetWord(j);

                            // An empty remainder means a one-character word, which matches right
                            // away with a span of one character.
                            if (item.Length == 0)
                                wordlenght = 0;

                            if (item.Length == 0 || Check(item))
                            {
                                string wordstr = string.Empty;

                                //替换匹配位置的原文，替换词汇使用特定的符号
                                for (int n = 0; n < wordlenght + 1; n++)
                                {
                                    wordstr += sourctchar[n + cursor].ToString();
                                    sourctchar[n + cursor] = replaceChar;
                                }

                                illegalWords.Add(wordstr);
                                cursor += wordlenght;
                                // Moves cursor and i past the masked span; together with the
                                // cursor++ below, cursor stays equal to i.
                                i += wordlenght;
                            }
                        }
                    }
                    cursor++;
                }

                return new string(sourctchar);
            }
            else
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// 语料词组
    /// </summary>
    class WordGroup
    {
        /// <summary>
        /// Remainders of all dictionary words that share one first character, in the sorted order
        /// LoadDictionary adds them.
        /// </summary>
        private List<string> groupList;

        public WordGroup()
        {
            groupList = new List<string>();
        }

        public void Add(string word)
        {
            groupList.Add(word);
        }

        /// <summary>
        /// 文字个数
        /// </summary>
        public int Count()
        {
            return groupList.Count;
        }

        /// <summary>
        /// 根据索引获取文字
        /// </summary>
        public string GetWord(int index)
        {
            return groupList[index];
        }
    }
}
