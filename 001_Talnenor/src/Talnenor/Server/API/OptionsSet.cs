/*
 * Holds a sorted set of distinct comparable options that can live either as an array or as
 * comma-separated text. Each form is built lazily from the other when first needed, through the
 * private _OptionsArray and _OptionsText properties. Setting the text parses it at once and then
 * drops it, so later reads regenerate it in canonical sorted order. Ordering and equality go
 * through OptionsComparer. Operators provide union, difference, intersection, symmetric difference
 * and subset tests. Implicit conversions from text, arrays and single values let those operators
 * take raw values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.Serialization;

namespace Talnenor.Server.API
{
    [Serializable]
    [DebuggerDisplay("{OptionsText}")]
    public sealed class OptionsSet<T> : IComparable, IComparable<OptionsSet<T>>, ICloneable,
        ICollection, ISerializable
        where T : IComparable
    {
        /// <summary>
        /// An empty array, not an empty set; operators that return it go through the T[]
        /// conversion, which creates a new empty set each time.
        /// </summary>
        [NonSerialized]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static readonly T[] Empty = new T[0];
        /// <summary>
        /// Separates options in the text form. A reference-type option whose text contains it
        /// cannot be turned into text.
        /// </summary>
        [NonSerialized]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public const char Seperetor = ',';

        /// <summary>
        /// Orders sets by size first and then element by element, so it sorts sets rather than
        /// testing for subsets.
        /// </summary>
        public sealed class Comparer : IComparer, IComparer<OptionsSet<T>>
        {
            public static readonly OptionsSet<T>.Comparer Instance = new OptionsSet<T>.Comparer();
            private Comparer() { }
            /// <summary>
            /// if OPT1 is less than OPT2, the return value is less than zero.
            /// if OPT1 is larger then OPT2, the return value is bigger than zero
            /// if OPT1 is equals to OPT2, the return value is zero.
            /// </summary>
            public int Compare(OptionsSet<T> x, OptionsSet<T> y)
            {
                // Null and empty sets equal each other and sort before any non-empty set.
                // IsNullOrEmpty reads Count, which builds optionsArray from text, so the arrays
                // used below exist.
                if (IsNullOrEmpty(x))
                    return (IsNullOrEmpty(y) ? 0 : -1);
                else if (IsNullOrEmpty(y))
                    return 1;
                else
                {
                    // Size decides first: {1,5} is greater than {2} because it has two options,
                    // even though 1 is less than 2.
                    int result = x.optionsArray.Length.CompareTo(y.optionsArray.Length);
                    int index = 0, length = x.optionsArray.Length;
                    T itemx, itemy;
                    while (result == 0 && index < length)
                    {
                        itemx = x.optionsArray[index];
                        itemy = y.optionsArray[index];
                        result = x.CompareT(itemx, itemy);
                        // Both sets' comparers must agree on each pair, otherwise an exception is
                        // thrown.
                        if (result != y.CompareT(itemx, itemy))
                            throw (new Exception("comparers return different results"));
                        index++;
                    }
                    return result;
                }
            }

            /// <summary>
            /// Arguments that are not OptionsSet&lt;T&gt; become null through the as cast, so they
            /// compare like empty sets.
            /// </summary>
            int IComparer.Compare(object x, object y)
            {
                if (x == null)
                    return (y == null ? 0 : -1);
                else
                    return (y == null ? 1 : this.Compare(x as OptionsSet<T>, y as OptionsSet<T>));
            }
        }

        [NonSerialized]
        /// The options comparer object
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IComparer<T> optionsComparer;
        /// <summary>
        /// Sorted by OptionsComparer without duplicates; null means it must be rebuilt from
        /// optionsText.
        /// </summary>
        [NonSerialized]
        /// The options to consider
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private T[] optionsArray;
        /// <summary>
        /// Text joined with Seperetor; null means it must be rebuilt from optionsArray. When both
        /// fields are null the set is empty.
        /// </summary>
        [NonSerialized]
        /// The options to consider
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string optionsText;

        public OptionsSet()
        {
        }
        #region Serialization Constructor

        /// <summary>
        /// Initializes a new instance of the OptionsSet class from the specified System.Runtime.Serialization.SerializationInfo and System.Runtime.Serialization.StreamingContext structures.
        /// </summary>
        /// <param name="info">A System.Runtime.Serialization.SerializationInfo that contains the information required to deserialize the new OptionsSet object.</param>
        /// <param name="context">A System.Runtime.Serialization.StreamingContext structure that contains the source and destination of the serialized stream associated with the new OptionsSet object.</param>
        private OptionsSet(SerializationInfo info, StreamingContext context)
            : this()
        {
            // Only the text form is serialized, so after deserialization the comparer is back to
            // its default and the text is parsed at once through OptionsText.
            if (info == null) throw (new ArgumentNullException("info"));
            //-----------------------------------
            this.OptionsText = (string)(info.GetValue("OptionsText", typeof(string)));
        }

        #endregion

        ~OptionsSet()
        {
            this.optionsArray = null;
            this.optionsText = null;
        }
        public void Clear()
        {
            this.optionsArray = null;
            this.optionsText = null;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IComparer<T> OptionsComparer
        {
            get
            {
                // Strings default to case-insensitive invariant comparison, so "A" and "a" count
                // as one option; other types use Comparer<T>.Default.
                if (optionsComparer == null)
                    if (ReferenceEquals(typeof(T), typeof(string)))
                        optionsComparer = (IComparer<T>)StringComparer.InvariantCultureIgnoreCase;
                    else
                        optionsComparer = Comparer<T>.Default;
                return optionsComparer;
            }
            set
            {
                // Set this before adding options, because options already stored are not
                // re-sorted.
                if (value == null) throw (new ArgumentNullException("OptionsComparer"));
                optionsComparer = value;
            }
        }
        /// <summary>
        /// Never null: an empty set returns the shared Empty array.
        /// </summary>
        public T[] OptionsArray
        {
            get { return (_OptionsArray == null ? OptionsSet<T>.Empty : this.optionsArray); }
            set { _OptionsArray = value; }
        }
        public string OptionsText
        {
            get { return (_OptionsText == null ? "" : this.optionsText); }
            set { _OptionsText = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        T[] _OptionsArray
        {
            get
            {
                // Empty pieces and pieces that TryParse rejects are dropped, then the rest is
                // sorted and deduplicated. For int, "3,1,,3,x" becomes [1,3].
                if ((this.optionsArray == null) && (this.optionsText != null))
                {
                    List<T> list = new List<T>();
                    String[] arr = this.optionsText.Split(Seperetor);
                    if ((arr != null) && (arr.Length > 0))
                    {
                        T item;
                        foreach (string expr in arr)
                        {
                            item = default(T);
                            if (!String.IsNullOrEmpty(expr))
                                if (TryParse(expr, ref item)) list.Add(item);
                        }
                    }
                    SetFromList(list);
                    list.Clear();
                }
                return this.optionsArray;
            }
            set
            {
                this.optionsText = null;
                this.optionsArray = null;
                // Otherwise the input is copied into a list before sorting, so the caller's array
                // keeps its order.
                if ((value == null) || (value.Length <= 0))
                    this.optionsArray = new T[0];
                else
                {
                    List<T> list = new List<T>(value);
                    SetFromList(list);
                    list.Clear();
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _OptionsText
        {
            get
            {
                // Uses invariant-culture formatting. An item with empty text contributes only a
                // separator, and such empty pieces are dropped again when the text is parsed back.
                if ((this.optionsText == null) && (this.optionsArray != null))
                {
                    this.optionsText = "";
                    string text;
                    foreach (T item in this.optionsArray)
                    {
                        text = Convert.ToString(item, CultureInfo.InvariantCulture);
                        // Value types skip the separator check; a reference-type item whose text
                        // contains a comma throws InvalidCastException.
                        if (String.IsNullOrEmpty(text))
                            this.optionsText += Seperetor;
                        else if (typeof(T).IsValueType || (text.IndexOf(Seperetor) < 0))
                        {
                            if (this.optionsText.Length > 0)
                                this.optionsText += Seperetor;
                            this.optionsText += text;
                        }
                        else throw (new InvalidCastException(
                              "choice text presentation string cannot contains seperetor character"
                           ));
                    }
                }
                return this.optionsText;
            }
            // Parses straight away and keeps only the array, so "3,1,3" later reads back as "1,3".
            set
            {
                this.optionsText = value ?? "";
                this.optionsArray = null;
                // After parsing, optionsArray is never null, so optionsText ends up null and is
                // rebuilt on the next read.
                this.optionsText = (_OptionsArray != null ? null : "");
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public T this[int index]
        {
            get
            {
                // Reading _OptionsArray first forces the array to exist. An out-of-range index
                // returns default(T) instead of throwing.
                if ((index >= 0) && (this._OptionsArray != null) && (index < this.optionsArray.Length))
                    return this.optionsArray[index];
                else return default(T);
            }
        }
        #region ICloneable Members

        object ICloneable.Clone()
        {
            return (this.Clone());
        }

        #endregion

        public System.Collections.IEnumerator GetEnumerator()
        {
            T[] optionsArray = this.OptionsArray;
            return (optionsArray == null ?
               OptionsSet<T>.Empty.GetEnumerator() : optionsArray.GetEnumerator());
        }

        #region ICollection Members

        void ICollection.CopyTo(Array array, int index)
        {
            if (this.Count > 0)
                this.optionsArray.CopyTo(array, index);
        }
        public int Count
        {
            get { return (this._OptionsArray != null ? this.optionsArray.Length : 0); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool ICollection.IsSynchronized
        {
            get { return true; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object ICollection.SyncRoot
        {
            get { return (this); }
        }

        #endregion

        #region IComparable Members

        int IComparable.CompareTo(Object obj)
        {
            return (obj == null ? 1 : this.CompareTo(obj as OptionsSet<T>));
        }

        /// <summary>
        /// Uses the size-first ordering of Comparer, so the result is 0 only when both sets hold
        /// comparer-equal options at every position.
        /// </summary>
        public int CompareTo(OptionsSet<T> obj)
        {
            return (OptionsSet<T>.Comparer.Instance.Compare(this, obj));
        }

        #endregion

        #region ISerializable Members

        [System.Security.Permissions.SecurityPermission(
        System.Security.Permissions.SecurityAction.Demand, Unrestricted = true)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw (new ArgumentNullException("info"));
            //------------------------------------------------------------------------
            info.AddValue("OptionsText", (this.OptionsText), typeof(string));
        }

        #endregion

        /// <summary>
        /// Sorts the list in place with OptionsComparer, removes neighbours that compare equal and
        /// stores the rest as the array. With the default string comparer, "b","A","a" keeps one of
        /// "A" and "a" plus "b".
        /// </summary>
        private void SetFromList(List<T> List)
        {
            if (List == null) throw (new ArgumentNullException("List"));
            if (List.Count > 1)
            {
                int i = 1;
                List.Sort(this.OptionsComparer);
                while (i < List.Count)
                    if (this.CompareT(List[i - 1], List[i]) == 0)
                        List.RemoveAt(i);
                    else i++;
            }
            this.optionsArray = List.ToArray();
        }

        public override string ToString()
        {
            return (this.OptionsText);
        }
        /// <summary>
        /// Hashes the canonical text, so sets built from the same options in any order hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return (ToString().GetHashCode());
        }
        /// <summary>
        /// An argument of another type counts as null, which equals only an empty set.
        /// </summary>
        public override bool Equals(object obj)
        {
            return ((this as IComparable).CompareTo(obj) == 0);
        }
        public bool Contains(T Option)
        {
            // BinarySearch uses OptionsComparer, matching the stored order.
            return (this._OptionsArray != null
                && (this.optionsArray.Length > 0)
                && (Array.BinarySearch<T>(this.optionsArray, Option, this.OptionsComparer) >= 0));
        }

        /// <summary>
        /// Compares the left operand to the right operand and returns true if they are equal; otherwise false.
        /// </summary>
        public static bool operator ==(OptionsSet<T> A, OptionsSet<T> B)
        {
            // Goes through Compare, which treats null and empty alike, so a non-null empty set on
            // the left equals null. The operators below rely on this wherever they test for null.
            return (ReferenceEquals(A, null) ? ReferenceEquals(B, null) : A.CompareTo(B) == 0);
        }
        /// <summary>
        /// Compares the left operand to the right operand and returns true if they are not equal; otherwise false.
        /// </summary>
        public static bool operator !=(OptionsSet<T> A, OptionsSet<T> B)
        {
            return (ReferenceEquals(A, null) ? !ReferenceEquals(B, null) : A.CompareTo(B) != 0);
        }

        /// <summary>
        /// Proper subset. It is true when A differs from B and the intersection equals A: {1} &lt;
        /// {1,2} holds, while {1,3} &lt; {1,2} fails because their intersection is {1}. An empty B
        /// gives false.
        /// </summary>
        public static bool operator <(OptionsSet<T> A, OptionsSet<T> B)
        {
            if ((A == B) || (B == (OptionsSet<T>)null)) return false;
            //----------------------------------------------
            OptionsSet<T> AB = A & B;
            bool result = (AB == A);
            return result;
        }
        /// <summary>
        /// Proper superset, the mirror of &lt;: A differs from B and the intersection equals B.
        /// </summary>
        public static bool operator >(OptionsSet<T> A, OptionsSet<T> B)
        {
            if ((A == B) || (A == (OptionsSet<T>)null)) return false;
            //----------------------------------------------
            OptionsSet<T> AB = A & B;
            bool result = (AB == B);
            return result;
        }
        public static bool operator >=(OptionsSet<T> A, OptionsSet<T> B)
        {
            return (A == B || A > B);
        }
        public static bool operator <=(OptionsSet<T> A, OptionsSet<T> B)
        {
            return (A == B || A < B);
        }
        /// <summary>
        /// Clones A and merges in B's options through Add. An empty A yields a clone of B, and two
        /// empty operands yield a new empty set.
        /// </summary>
        public static OptionsSet<T> operator +(OptionsSet<T> A, OptionsSet<T> B)
        {
            OptionsSet<T> result;
            if (OptionsSet<T>.IsNullOrEmpty(A))
                result = (OptionsSet<T>.IsNullOrEmpty(B) ? (OptionsSet<T>)OptionsSet<T>.Empty : B.Clone());
            else
            {
                result = A.Clone();
                if (!OptionsSet<T>.IsNullOrEmpty(B)) result.Add(B.OptionsArray);
            }
            return result;
        }
        /// <summary>
        /// Clones A and removes B's options through Subtract; an empty A yields a new empty set.
        /// </summary>
        public static OptionsSet<T> operator -(OptionsSet<T> A, OptionsSet<T> B)
        {
            OptionsSet<T> result;
            if (!OptionsSet<T>.IsNullOrEmpty(A))
            {
                result = A.Clone();
                if (!OptionsSet<T>.IsNullOrEmpty(B)) result.Subtract(B.OptionsArray);
            }
            else
                result = (OptionsSet<T>)OptionsSet<T>.Empty;
            return result;
        }
        /// <summary>
        /// An empty left operand counts as null through ==, so when both sides are null or empty
        /// the result is null rather than an empty set.
        /// </summary>
        public static OptionsSet<T> operator |(OptionsSet<T> A, OptionsSet<T> B)
        {
            if (A == (OptionsSet<T>)null)
                return (B == (OptionsSet<T>)null ? null : B.Clone());
            else if (B == (OptionsSet<T>)null)
                return A.Clone();
            else
                return (A + B);
        }
        /// <summary>
        /// Walks both sorted arrays at once: equal items are kept and both indexes advance,
        /// otherwise the side holding the smaller item advances. [1,3,5] &amp; [3,4,5] keeps 3 and
        /// 5. A null or empty operand yields a new empty set.
        /// </summary>
        public static OptionsSet<T> operator &(OptionsSet<T> A, OptionsSet<T> B)
        {
            OptionsSet<T> result;
            if ((A != (OptionsSet<T>)null) && (A._OptionsArray != null)
               && (B != (OptionsSet<T>)null) && (B._OptionsArray != null))
            {
                List<T> list = new List<T>();
                int indexA = 0, indexB = 0;
                while (indexA < A.optionsArray.Length && (indexB < B.optionsArray.Length))
                {
                    T itemA = A.optionsArray[indexA];
                    T itemB = B.optionsArray[indexB];
                    int cmpB = B.CompareT(itemA, itemB);
                    if (A.CompareT(itemA, itemB) != cmpB)
                        throw (new Exception("comparers return different results"));
                    else if (cmpB == 0)
                    {
                        list.Add(itemA);
                        indexA++;
                        indexB++;
                    }
                    else if (cmpB < 0) indexA++;
                    else indexB++;
                }
                // Built through the T[] conversion, so the result carries the default comparer
                // rather than A's.
                result = (OptionsSet<T>)list.ToArray();
                list.Clear();
            }
            else
            {
                result = new OptionsSet<T>();
            }
            return result;
        }
        /// <summary>
        /// Computed as union minus intersection, so {1,2} ^ {2,3} gives {1,3}. When one side is
        /// null or empty the other is cloned, and null comes back when both are.
        /// </summary>
        public static OptionsSet<T> operator ^(OptionsSet<T> A, OptionsSet<T> B)
        {
            OptionsSet<T> result = null;
            if (A == (OptionsSet<T>)null)
            {
                if (B != (OptionsSet<T>)null)
                    result = B.Clone();
            }
            else if (B == (OptionsSet<T>)null)
                result = A.Clone();
            else
            {
                OptionsSet<T> AB = (A | B);
                OptionsSet<T> intersection = (A & B);
                result = AB - intersection;
            }
            return result;
        }

        /// <summary>
        /// Defines an explicit conversion of an OptionsSet to its text presentation.
        /// </summary>
        public static explicit operator string(OptionsSet<T> A)
        {
            if (ReferenceEquals(A, null)) return (null);
            else return (A.OptionsText);
        }
        /// <summary>
        /// Defines an explicit conversion of an OptionsSet to an array of its options.
        /// </summary>
        public static explicit operator T[](OptionsSet<T> A)
        {
            if (ReferenceEquals(A, null)) return (null);
            return (A.OptionsArray);
        }
        /// <summary>
        /// Parses the text at once; null text gives a null set rather than an empty one.
        /// </summary>
        public static implicit operator OptionsSet<T>(string A)
        {
            if (A == null) return (null);
            OptionsSet<T> os = new OptionsSet<T>();
            os._OptionsText = A;
            return (os);
        }
        public static implicit operator OptionsSet<T>(T[] A)
        {
            if (A == null) return (null);
            OptionsSet<T> os = new OptionsSet<T>();
            os._OptionsArray = A;
            return (os);
        }
        /// <summary>
        /// Wraps one value as a one-element set, which lets += take a plain option.
        /// </summary>
        public static implicit operator OptionsSet<T>(T A)
        {
            OptionsSet<T> os = new OptionsSet<T>();
            os._OptionsArray = new T[] { A };
            return (os);
        }
        /// <summary>
        /// The clone shares this set's array. Add and Subtract replace the array rather than
        /// editing it, so later changes to either set stay apart.
        /// </summary>
        public OptionsSet<T> Clone()
        {
            return (new OptionsSet<T>() { optionsComparer = this.optionsComparer, optionsArray = this.OptionsArray, optionsText = this.OptionsText });
        }
        /// <summary>
        /// Merges the new options into the sorted array in one pass, keeping the result sorted and
        /// free of duplicates. Options itself is sorted in place, so a caller's array is reordered.
        /// Adding {5,1,1} to [2,5] gives [1,2,5].
        /// </summary>
        public void Add(params T[] Options)
        {
            if ((Options == null) || (Options.Length <= 0)) return;
            //---------------------------
            T[] TheOptions = this.OptionsArray;
            List<T> list = new List<T>();
            //---------------------------
            int optnsIndex = Options.GetLowerBound(0), tlOptnsIndex = TheOptions.GetLowerBound(0);
            int optnsUpper = Options.GetUpperBound(0), tlOptnsUpper = TheOptions.GetUpperBound(0);
            // Last option taken from Options, used to skip repeats within Options.
            T Spy;
            Spy = default(T);
            bool hasSpy = false;
            this.optionsText = null;
            if (Options.Length > 1) Array.Sort(Options, this.OptionsComparer);
            while ((optnsIndex <= optnsUpper) && (tlOptnsIndex <= tlOptnsUpper))
            {
                T optnsItem = Options[optnsIndex];
                T tlOptnsItem = TheOptions[tlOptnsIndex];
                // A repeat of the option just taken is skipped without advancing through the
                // stored array.
                if (hasSpy && CompareT(Spy, optnsItem) == 0) optnsIndex++;
                else if (CompareT(optnsItem, tlOptnsItem) == 0)
                {
                    list.Insert(list.Count, Options[optnsIndex]);
                    optnsIndex++; tlOptnsIndex++;
                    Spy = optnsItem;
                    hasSpy = true;
                }
                else if (CompareT(optnsItem, tlOptnsItem) < 0)
                {
                    list.Insert(list.Count, Options[optnsIndex]);
                    optnsIndex++;
                    Spy = optnsItem;
                    hasSpy = true;
                }
                else
                {
                    // A stored option smaller than the current new one is copied over unchanged.
                    list.Insert(list.Count, TheOptions[tlOptnsIndex]);
                    tlOptnsIndex++;
                }
            }
            // Leftovers are checked against Spy, so repeated values at the tail of Options are
            // skipped. For example, adding {7,7} to {1} gives [1,7].
            while (optnsIndex <= optnsUpper)
            {
                if (!hasSpy || CompareT(Spy, Options[optnsIndex]) != 0)
                {
                    list.Insert(list.Count, Options[optnsIndex]);
                    Spy = Options[optnsIndex];
                    hasSpy = true;
                }
                optnsIndex++;
            }
            // Stored options beyond the last new one are already sorted and distinct, so they are
            // appended as they are.
            while (tlOptnsIndex <= tlOptnsUpper)
            {
                list.Insert(list.Count, TheOptions[tlOptnsIndex]);
                tlOptnsIndex++;
            }
            this.optionsArray = list.ToArray();
            list.Clear();
        }
        /// <summary>
        /// Removes every stored option that OptionsComparer finds in Options and ignores options
        /// that are not stored. Like Add, it sorts the caller's array in place. [1,3,5,7] minus
        /// {5,3} gives [1,7].
        /// </summary>
        public void Subtract(params T[] Options)
        {
            if ((Options == null) || (Options.Length <= 0)) return;
            //---------------------------
            T[] TheOptions = this.OptionsArray;
            List<T> list = new List<T>();
            if ((TheOptions != null) && (TheOptions.Length > 0))
            {
                int optnsIndex = 0, tlOptnsIndex = 0;
                list.AddRange(TheOptions);
                if ((list.Count > 1) && (CompareT(list[0], list[1]) > 0))
                    list.Sort(this.OptionsComparer);
                this.optionsText = null;
                if (Options.Length > 1) Array.Sort(Options, this.OptionsComparer);
                while (optnsIndex < list.Count)
                {
                    T tlOptnsItem = list[optnsIndex];
                    // Options is sorted, so after a match the search restarts from that match's
                    // position; later stored items are larger and cannot match earlier entries.
                    int R = Array.BinarySearch<T>(Options, tlOptnsIndex,
                       Options.Length - tlOptnsIndex, tlOptnsItem, this.OptionsComparer);
                    if (R >= 0)
                    {
                        list.RemoveAt(optnsIndex);
                        tlOptnsIndex = R;
                    }
                    else
                        optnsIndex++;
                }
            }
            this.optionsArray = list.ToArray();
            list.Clear();
        }
        /// <summary>
        /// Tries Convert.ChangeType with invariant culture, then a plain cast, which works only
        /// when the string itself is a T. Each failure is swallowed, and false comes back only when
        /// both attempts fail.
        /// </summary>
        private bool TryParse(string Expr, ref T Value)
        {
            try
            {
                Value = (T)Convert.ChangeType(Expr, typeof(T), CultureInfo.InvariantCulture);
                return (true);
            }
            catch (Exception)
            {
            }
            //-------------------------------------
            try
            {
                Value = (T)((object)Expr);
                return (true);
            }
            catch (Exception)
            {
            }
            //-------------------------------------
            return (false);
        }
        private int CompareT(T X, T Y)
        {
            return (this.OptionsComparer.Compare(X, Y));
        }
        /// <summary>
        /// Copies, sorts and deduplicates any sequence. An empty one leaves both forms null, which
        /// reads as an empty set.
        /// </summary>
        public static OptionsSet<T> FromCollection(IEnumerable<T> Collection)
        {
            if (Collection == null) throw (new ArgumentNullException("Collection"));
            List<T> col = new List<T>(Collection);
            OptionsSet<T> os = new OptionsSet<T>();
            if (col.Count > 0)
            {
                os.SetFromList(col);
                col.Clear();
            }
            return (os);
        }
        /// <summary>
        /// Scans in sorted order and returns the first match, or default(T) when nothing matches.
        /// </summary>
        public T Find(Predicate<T> Func)
        {
            T Item = default(T);
            if (Func == null) throw (new ArgumentNullException("Func"));
            //----------------------------------------------
            for (int i = 0; i < this.Count; i++)
                if (Func(this[i]))
                {
                    Item = this[i];
                    break;
                }
            //-------------------------------------------
            return (Item);
        }
        /// <summary>
        /// Adds each match through the single-value conversion and +, so the result is sorted and
        /// uses the default comparer.
        /// </summary>
        public OptionsSet<T> SubSet(Predicate<T> Func)
        {
            OptionsSet<T> os = new OptionsSet<T>();
            if (Func == null) throw (new ArgumentNullException("Func"));
            //-------------------------------
            for (int i = 0; i < this.Count; i++)
                if (Func(this[i])) os += this[i];
            //-------------------------------------------
            return (os);
        }
        /// <summary>
        /// Count is read last, so deciding emptiness can parse the text form.
        /// </summary>
        public static bool IsNullOrEmpty(OptionsSet<T> value)
        {
            return (ReferenceEquals(value, null) || ReferenceEquals(value, OptionsSet<T>.Empty) ||
               (value.Count <= 0));
        }
    }
}
