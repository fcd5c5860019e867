/*
 * Builds a random password with RandomNumberGenerator from upper-case, lower-case, digit and,
 * optionally, special-character groups. Groups are drawn in rounds: each round visits every group
 * once in random order, so a password at least as long as the group count holds a character from
 * each group. Within a group, positions are drawn without replacement until the group is used up,
 * and then it refills. All state is local to the call, and bad length bounds give null instead of
 * an exception.
 */
using System.Security.Cryptography;
using JetBrains.Annotations;

namespace CysaTo.Common.Generators
{
    public static class StrongPasswordGenerator
    {
        [CanBeNull]
        public static string Generate(bool useSpecialChars = true)
        {
            // The length is picked at random from 8 to 128 inclusive.
            return Generate(8, 128, useSpecialChars);
        }

        [CanBeNull]
        public static string Generate(int length, bool useSpecialChars = true)
        {
            return Generate(length, length, useSpecialChars);
        }

        [CanBeNull]
        public static string Generate(int minLength, int maxLength, bool useSpecialChars = true)
        {
            // Zero or negative bounds, or a minimum above the maximum, return null.
            if (minLength <= 0 || maxLength <= 0 || minLength > maxLength)
                return null;

            char[][] charGroups;
            if (useSpecialChars)
            {
                charGroups = new[]
                {
                    "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray(),
                    "abcdefghijklmnopqrstuvwxyz".ToCharArray(),
                    "0123456789".ToCharArray(),
                    "0123456789!@#$%^&!@#$%^&*".ToCharArray()
                };
            }
            else
            {
                charGroups = new[]
                {
                    "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray(),
                    "abcdefghijklmnopqrstuvwxyz".ToCharArray(),
                    "0123456789".ToCharArray()
                };
            }

            var charsLeftInGroup = new int[charGroups.Length];
            for (var i = 0; i < charsLeftInGroup.Length; i++)
                charsLeftInGroup[i] = charGroups[i].Length;
            
            var leftGroupsOrder = new int[charGroups.Length];
            for (var i = 0; i < leftGroupsOrder.Length; i++)
                leftGroupsOrder[i] = i;

            // The upper bound of GetInt32 is exclusive, hence maxLength + 1; equal bounds give
            // exactly that length.
            var result = minLength < maxLength 
                ? new char[RandomNumberGenerator.GetInt32(minLength, maxLength + 1)] 
                : new char[minLength];

            var lastLeftGroupsOrderIdx = leftGroupsOrder.Length - 1;

            for (var i = 0; i < result.Length; i++)
            {
                // A group is drawn from the unused slots 0 to lastLeftGroupsOrderIdx and then
                // swapped past that range; with four groups the picks run over 4, 3, 2 and 1 slots
                // before the round resets.
                var nextLeftGroupsOrderIdx = lastLeftGroupsOrderIdx == 0 
                    ? 0 
                    : RandomNumberGenerator.GetInt32(0, lastLeftGroupsOrderIdx + 1);

                var nextGroupIdx = leftGroupsOrder[nextLeftGroupsOrderIdx];
                var lastCharIdx = charsLeftInGroup[nextGroupIdx] - 1;
                // Characters are drawn the same way; once the last unused position is taken, the
                // count resets to the full group.
                var nextCharIdx = lastCharIdx == 0 
                    ? 0 
                    : RandomNumberGenerator.GetInt32(0, lastCharIdx + 1);

                result[i] = charGroups[nextGroupIdx][nextCharIdx];

                if (lastCharIdx == 0)
                    charsLeftInGroup[nextGroupIdx] = charGroups[nextGroupIdx].Length;
                else
                {
                    if (lastCharIdx != nextCharIdx)
                    {
                        var temp = charGroups[nextGroupIdx][lastCharIdx];
                        charGroups[nextGroupIdx][lastCharIdx] = charGroups[nextGroupIdx][nextCharIdx];
                        charGroups[nextGroupIdx][nextCharIdx] = temp;
                    }

                    charsLeftInGroup[nextGroupIdx]--;
                }

                if (lastLeftGroupsOrderIdx == 0)
                    lastLeftGroupsOrderIdx = leftGroupsOrder.Length - 1;
                else
                {
                    if (lastLeftGroupsOrderIdx != nextLeftGroupsOrderIdx)
                    {
                        var temp = leftGroupsOrder[lastLeftGroupsOrderIdx];
                        leftGroupsOrder[lastLeftGroupsOrderIdx] = leftGroupsOrder[nextLeftGroupsOrderIdx];
                        leftGroupsOrder[nextLeftGroupsOrderIdx] = temp;
                    }

                    lastLeftGroupsOrderIdx--;
                }
            }

            return new string(result);
        }
    }
}
