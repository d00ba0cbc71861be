/*
 * Declares two custom attributes. Version carries a name or a major and minor number, and Tested
 * carries free-form developer, status, date and comment strings.
 */
using System;

namespace AlriTia.Auxilliary
{
    class Version : Attribute
    {
        public string Name { get; set; }
        public int Major { get; set; }
        public int Minor { get; set; }

        public Version() : base() { }
        public Version(string name) : base() { this.Name = name; }
        public Version(int major, int minor) : base() { Major = major; Minor = minor; }
    }

    class Tested : Attribute
    {
        public string Developer { get; set; }
        public string Status { get; set; }
        public string Date { get; set; }
        public string Comment { get; set; }
    }
}
