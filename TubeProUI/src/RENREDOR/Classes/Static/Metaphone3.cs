using System.Text;

/// <summary>
/// Phonetic encoder: a word becomes a key of consonant sounds, so that words that sound alike
/// get the same key ("Smith", "Smyth" -> "SM0"). Encode() builds a main key and an alternate key
/// (the second reading of sounds such as CH = "X" or "K", soft G = "J" or "K", TH = "0" or "T").
/// Letters are read case-blind; digits are kept as they stand; other characters are skipped.
/// By default vowels count only at the start of a word (as "A") and voiced consonants take the
/// unvoiced key (B = P, D = T, G = K, V = F, Z = S); SetEncodeVowels and SetEncodeExact keep them.
/// </summary>
public class Metaphone3
{
    private string word = "";
    private bool encodeVowels;
    private bool encodeExact;
    private StringBuilder primary = new StringBuilder();
    private StringBuilder alternate = new StringBuilder();

    public void SetWord(string value)
    {
        word = (value ?? "").ToUpperInvariant();
    }

    public void SetEncodeVowels(bool value)
    {
        encodeVowels = value;
    }

    public void SetEncodeExact(bool value)
    {
        encodeExact = value;
    }

    public string GetMetaph()
    {
        return primary.ToString();
    }

    public string GetAlternateMetaph()
    {
        return alternate.ToString();
    }

    private static bool IsVowel(char c)
    {
        return "AEIOUY".IndexOf(c) >= 0;
    }

    private char At(int i)
    {
        return i >= 0 && i < word.Length ? word[i] : '\0';
    }

    private bool StartsAt(int i, string s)
    {
        return i >= 0 && i + s.Length <= word.Length && string.CompareOrdinal(word, i, s, 0, s.Length) == 0;
    }

    private bool WordStart(int i)
    {
        return i == 0 || !char.IsLetter(At(i - 1));
    }

    private void Add(string main, string alt)
    {
        primary.Append(main);
        alternate.Append(alt);
    }

    private void Add(string both)
    {
        Add(both, both);
    }

    private string Voiced(string exact, string plain)
    {
        return encodeExact ? exact : plain;
    }

    public void Encode()
    {
        primary.Clear();
        alternate.Clear();
        int i = 0;
        while (i < word.Length)
        {
            char c = word[i];
            if (char.IsDigit(c))
            {
                Add(c.ToString());
                i++;
                continue;
            }
            if (!char.IsLetter(c))
            {
                i++;
                continue;
            }
            // silent first letters: KN, GN, PN, WR, PS at the start of a word
            if (WordStart(i) && (StartsAt(i, "KN") || StartsAt(i, "GN") || StartsAt(i, "PN") || StartsAt(i, "WR") || StartsAt(i, "PS")))
            {
                i++;
                continue;
            }
            // a doubled letter sounds once (CC can sound as "KS", so C is read on its own)
            if (c != 'C' && At(i - 1) == c)
            {
                i++;
                continue;
            }
            int next = i + 1;
            switch (c)
            {
                case 'A': case 'E': case 'I': case 'O': case 'U': case 'Y':
                    if (c == 'Y' && !WordStart(i) && IsVowel(At(i + 1)))
                    {
                        Add("Y");
                    }
                    else if (WordStart(i) || (encodeVowels && !IsVowel(At(i - 1))))
                    {
                        Add("A");
                    }
                    break;
                case 'B':
                    // final B after M is silent (LAMB)
                    if (!(At(i - 1) == 'M' && !char.IsLetter(At(i + 1))))
                    {
                        Add(Voiced("B", "P"));
                    }
                    break;
                case 'C':
                    if (StartsAt(i, "CH"))
                    {
                        Add("X", "K");
                        next = i + 2;
                    }
                    else if (StartsAt(i, "CIA") || StartsAt(i, "CIO"))
                    {
                        Add("X", "S");
                        next = i + 2;
                    }
                    else if ("EIY".IndexOf(At(i + 1)) >= 0 && At(i + 1) != '\0')
                    {
                        Add("S");
                    }
                    else if (StartsAt(i, "CK") || StartsAt(i, "CQ") || (At(i + 1) == 'C' && "EIY".IndexOf(At(i + 2)) < 0))
                    {
                        Add("K");
                        next = i + 2;
                    }
                    else
                    {
                        Add("K");
                    }
                    break;
                case 'D':
                    if (StartsAt(i, "DG") && "EIY".IndexOf(At(i + 2)) >= 0 && At(i + 2) != '\0')
                    {
                        Add("J");
                        next = i + 3;
                    }
                    else
                    {
                        Add(Voiced("D", "T"));
                        if (At(i + 1) == 'T')
                        {
                            next = i + 2;
                        }
                    }
                    break;
                case 'F':
                    Add("F");
                    break;
                case 'G':
                    if (At(i + 1) == 'H')
                    {
                        // GH sounds as G at the start of a word, else is silent
                        if (WordStart(i))
                        {
                            Add(Voiced("G", "K"));
                        }
                        next = i + 2;
                    }
                    else if (At(i + 1) == 'N' && !char.IsLetter(At(i + 2)))
                    {
                        // final GN (SIGN): the G is silent
                    }
                    else if ("EIY".IndexOf(At(i + 1)) >= 0 && At(i + 1) != '\0')
                    {
                        Add("J", Voiced("G", "K"));
                    }
                    else
                    {
                        Add(Voiced("G", "K"));
                    }
                    break;
                case 'H':
                    // H sounds only before a vowel and not after another vowel
                    if (IsVowel(At(i + 1)) && !IsVowel(At(i - 1)))
                    {
                        Add("H");
                    }
                    break;
                case 'J':
                    Add("J");
                    break;
                case 'K':
                    Add("K");
                    break;
                case 'L':
                    Add("L");
                    break;
                case 'M':
                    Add("M");
                    break;
                case 'N':
                    Add("N");
                    break;
                case 'P':
                    if (At(i + 1) == 'H')
                    {
                        Add("F");
                        next = i + 2;
                    }
                    else
                    {
                        Add("P");
                    }
                    break;
                case 'Q':
                    Add("K");
                    break;
                case 'R':
                    Add("R");
                    break;
                case 'S':
                    if (StartsAt(i, "SCH"))
                    {
                        Add("SK", "X");
                        next = i + 3;
                    }
                    else if (StartsAt(i, "SH") || StartsAt(i, "SIO") || StartsAt(i, "SIA"))
                    {
                        Add("X");
                        next = At(i + 1) == 'H' ? i + 2 : i + 1;
                    }
                    else
                    {
                        Add("S");
                    }
                    break;
                case 'T':
                    if (StartsAt(i, "TIA") || StartsAt(i, "TIO"))
                    {
                        Add("X");
                    }
                    else if (StartsAt(i, "TH"))
                    {
                        Add("0", "T");
                        next = i + 2;
                    }
                    else if (StartsAt(i, "TCH"))
                    {
                        Add("X");
                        next = i + 3;
                    }
                    else
                    {
                        Add("T");
                    }
                    break;
                case 'V':
                    Add(Voiced("V", "F"));
                    break;
                case 'W':
                    // W sounds only before a vowel
                    if (IsVowel(At(i + 1)))
                    {
                        Add("W");
                    }
                    break;
                case 'X':
                    Add(WordStart(i) ? "S" : "KS");
                    break;
                case 'Z':
                    Add(Voiced("Z", "S"));
                    break;
            }
            i = next;
        }
    }
}
