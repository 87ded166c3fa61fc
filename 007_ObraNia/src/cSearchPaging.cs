/*
 * Plain data holder pairing a page ID with that page's first and last dates.
 */
using System;

namespace ObraNia
{
    public class cSearchPaging
    {
        public int PageId { get; set; }

        public DateTime FirstDate { get; set; }

        public DateTime LastDate { get; set; }
    }
}
