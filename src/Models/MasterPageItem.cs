/*
 * Item with an id, a title, an icon string and a target Type value.
 */
using System;

namespace lorsaRa.Models
{
    public class MasterPageItem
    {
        public int id { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }
        public Type TargetType { get; set; }
    }
}
