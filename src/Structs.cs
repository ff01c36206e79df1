/*
 * Defines the three HeapMode values and a Highscore record of name, score and date.
 */
using System;

namespace KoreanTable
{
    public enum HeapMode
    {
        Random,
        Chain,
        Rect
    }

    public struct Highscore
    {
        public String name;
        public int score;
        public DateTime date;
    }
}
