/*
 * Declares attribute classes with no behaviour of their own, next to an empty plain class; only
 * ToTest holds data: two unchecked strings, Developer and Comment, which stay null unless set when
 * the attribute is applied.
 */
using System;

namespace AlriTia.Auxilliary
{
    class Attributes
    {
        public Attributes()
        {

        }
    }
    class NotUsing : Attribute
    {
        public NotUsing()
        {

        }
    }

    class UsingExternalEvent : Attribute
    {
        public UsingExternalEvent()
        {

        }
    }

    class ToTest : Attribute
    {
        private string developer;

        public string Developer
        {
            get { return developer; }
            set { developer = value; }
        }
        private string comment;

        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        public ToTest()
        {

        }
    }
}
