using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Ranks candidate words against a search string by a weighted sum of two edit distances, one on
/// spelling and one on Metaphone3 encodings. A lower score is a closer match.
/// </summary>
public class ResultRanking
    {

        private string searchString;
        private List<string> candidates = new List<string>();

        private List<string> resultList = new List<string>();

        /// <summary>
        /// Keyed by weighted score, so iterating it yields the closest matches first. Candidates
        /// with equal scores share one list and keep their input order.
        /// </summary>
        private SortedDictionary<int, List<string>> workingList = new SortedDictionary<int, List<string>>();

        /**
         * Multipliers to give extra weight to one aspect 
         * of the search comparison over the other. The mulitiplier
         * must be extremely large when compared with the other aspect
         * of the search because no result must be ranked as "better"
         * if it has a much worse comparison for the other aspect --
         * spelling or sounds-similar.
         */
        private int spellingMultiplier = 1;
        /// <summary>
        /// With both multipliers at 1, a spelling distance of 2 plus a phonetic distance of 0 ties
        /// with 1 plus 1 at a score of 2. A multiplier of zero or less skips that distance
        /// entirely.
        /// </summary>
        private int phoneticMultiplier = 1;

        Metaphone3 m3 = new Metaphone3();

        /**
         * Default Constructor
         */
        public ResultRanking()
        {
            // Both encoder settings stay fixed for the life of this instance, so the search string
            // and every candidate are encoded the same way.
            m3.SetEncodeExact(true);
            m3.SetEncodeVowels(true);
        }


        /**
         * Load the search string and the candidates to be ranked.
         * 
         * @param searchString
         * @param candidates
         */
        public void setSearchStringAndCandidates(string searchString, List<string> candidates)
        {

            this.searchString = searchString;
            // The list is kept by reference, not copied, so changes the caller makes to it later
            // affect the next ranking.
            this.candidates = candidates;

        }

        /**
         * Use this method to obtain the ranked results.
         * 
         * Clear the resultList first. Get the loaded results from the workingList and connect them
         * to the resultList. Return the resulting list of strings. 
         * 
         * @return
         */
        public List<string> getRankedResultList()
        {
            // run the ranking march to determine the best matches.
            this.rankResultList(); 
            // resultList is reused and returned directly. A caller holding the previous result
            // sees it replaced on the next call.
            resultList.Clear();
            foreach (KeyValuePair<int, List<string>> entry in workingList)
            {
                foreach (string words in entry.Value)
                {
                    resultList.Add(words);
                }
            }

            return resultList;
        }

        /**
         * Determine the ranking of searchString among the candidates 
         * based on a weighted comparison that uses both searching on spelling and on 
         * similar sounds-like.
         * A Sorted Dictionary of Strings sorted by the number value of the weighted comparison.
         */
        public SortedDictionary<int, List<string>> rankResultList()
        {
            // first clear  the results from any previous search.
            this.workingList.Clear();

            // The search string is encoded once before the loop, because the same encoder is
            // reused for each candidate below.
            this.m3.SetWord(this.searchString);
            this.m3.Encode();
            string searchStringBaseMetaphone = this.m3.GetMetaph();

            foreach (string candidate in this.candidates)
            {

                // get the metaphone comparison value
                m3.SetWord(candidate);
                m3.Encode();
                string candidateMetaphoneForm = m3.GetMetaph();
                int metaphoneLevenshteinDistance = 0;
                int spellingLevenshteinDistance = 0;

                /**
                 * If the phoneticMultiplier is greater 
                 * than zero, get the Levenshtein 
                 * distance between the search string metaphone 
                 * and the candidate metaphone.
                 */
                if (this.phoneticMultiplier > 0)
                {
                    metaphoneLevenshteinDistance = LevenshteinDistance(
                            searchStringBaseMetaphone, 
                            candidateMetaphoneForm
                            );
                }


                /**
                 * If the spellingMultiplier is greater than zero,
                 * get the Levenshtein distance between the searchstring 
                 * and the candidate. 
                 */
                if (this.spellingMultiplier > 0)
                {
                    spellingLevenshteinDistance = LevenshteinDistance(this.searchString, candidate);
                }


                /**
                 * Get the weighted comparison 
                 * for the candidate.
                 */
                int weightedComparisonScore =
                        (metaphoneLevenshteinDistance * this.phoneticMultiplier) +
                        (spellingLevenshteinDistance * this.spellingMultiplier);

                /**
                 * Add the candidate to the workingList by getting 
                 * the value list for the weightedComparisonScore, 
                 * adding candidate, then replacing the list.
                 */
                
                List<string> valueList;
                // An existing list comes back as a non-null value. It is removed and re-added so
                // that Add does not throw on a duplicate key.
                this.workingList.TryGetValue(weightedComparisonScore, out valueList);
                if(valueList == null)
                {
                    valueList = new List<string>();
                } else
                {
                    this.workingList.Remove(weightedComparisonScore);
                }
                valueList.Add(candidate);
                this.workingList.Add(weightedComparisonScore, valueList);
            }
            return this.workingList;
        }


        /**
         * Levenshtein distance.
         * This code is based on dynamic programming -- 
         * The fundamental idea is that if s[i]=t[j], and 
         * the distance between s[1..i-1] and t[1..j-1] is k, 
         * there is definitely a path of length k between s[1..i] 
         * and s[1..j]. Thus, the length of a path between s[1..i] 
         * and s[1..j] is never more than the length of a path between 
         * s[1..i-1] and t[2..j-1], plus one. Similarly, the length of 
         * a path between s[1..i] and t[1..j] is never more than the 
         * length of a path between s[1..i-1] and t[1..j], plus one. 
         * And the length of a path between s[1..i] and t[1..j] is never more
         * than the length of a path between s[1..i-1] and t[1..j-1], plus one.
         * 
         */
        private int LevenshteinDistance(string str1, string str2)
        {
            // Table cell d[i,j] holds the distance between the first i characters of str1 and the
            // first j of str2. Row 0 and column 0 are the cost of building a prefix from the empty
            // string. Example: "cat" to "cut" gives 1.
            int[,] d = new int[str1.Length + 1, str2.Length + 1];
            int strLength1 = str1.Length;
            int strLength2 = str2.Length;

            int charIsSame = 0;
            for (int i = 0; i <= strLength1; d[i, 0] = i++)
                ;

            for (int j = 0; j <= strLength2; d[0, j] = j++)
                ;

            for (int i = 1; i <= strLength1; i++)
            {
                for (int j = 1; j <= strLength2; j++)
                {
                    // The comparison is ordinal and case-sensitive, so "A" and "a" count as a
                    // substitution.
                    if (str1[i - 1] == str2[j - 1])
                        charIsSame = 0;
                    else
                        charIsSame = 1;

                    int deleteDiff = d[i - 1, j] + 1;
                    int insertDiff = d[i, j - 1] + 1;
                    int replaceDiff = d[i - 1, j - 1] + charIsSame;
                    int minVal = deleteDiff;
                    if (insertDiff < minVal)
                        minVal = insertDiff;
                    if (replaceDiff < minVal)
                        minVal = replaceDiff;
                    d[i, j] = minVal;
                }
            }

            return d[strLength1, strLength2];


        }
        // end of Levenshtein
        /**
         * @return the spellingMultiplier
         */
        public int getSpellingMultiplier()
        {
            return spellingMultiplier;
        }



        /**
         * @param spellingMultiplier the spellingMultiplier to set
         */
        public void setSpellingMultiplier(int spellingMultiplier)
        {
            this.spellingMultiplier = spellingMultiplier;
        }



        /**
         * @return the phoneticMultiplier
         */
        public int getPhoneticMultiplier()
        {
            return phoneticMultiplier;
        }



        /**
         * @param phoneticMultiplier the phoneticMultiplier to set
         */
        public void setPhoneticMultiplier(int phoneticMultiplier)
        {
            this.phoneticMultiplier = phoneticMultiplier;
        }



    }
