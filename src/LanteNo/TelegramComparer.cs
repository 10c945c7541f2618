/*
 * Adapts Telegram's own greater-than and less-than operators into an IComparer so telegram
 * collections can be sorted.
 */
using System.Collections.Generic;

namespace LanteNo
{
    public class TelegramComparer<T> : IComparer<T> where T : Telegram
    {
        public int Compare(T obj1, T obj2)
        {
            if (obj1 > obj2)
                return 1;
            if (obj1 < obj2)
                return -1;

            return 0;
        }
    }
}
