/*
 * Copies matching properties between two reference types in either direction by reflection, and
 * builds a fresh instance of the destination type each time. The property maps are built once per
 * type pair, when the static Default instance is created. Names come from TargetT's public
 * properties, and only the names also found on SourceT, public or not, enter the source map. Cast
 * and CastEx walk those names through a delegate that picks which map supplies the reader and
 * which the writer. A value is copied as is when both types are equal and through a user-defined
 * implicit or explicit operator otherwise, and every operator found is cached per type pair.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Permissions;

namespace GardaRia.Web.Services.Client
{
    internal sealed class Casting<TargetT, SourceT>
            where TargetT : class, new()
            where SourceT : class, new ()
    {

        #region " Constructors "

        /// <summary>
        /// Private, so Default is the only instance; the three dictionaries must exist before
        /// Initialize fills them.
        /// </summary>
        private Casting()
        {

            // CurrentCulture comparison is case-sensitive, so a property named Id on one side does
            // not pair with ID on the other.
            TargetPropertiesDict = new Dictionary<string, PropertyInfo>(StringComparer.CurrentCulture);
            SourcePropertiesDict = new Dictionary<string, PropertyInfo>(StringComparer.CurrentCulture);
            CastingOperators = new Dictionary<Type, Dictionary<Type, MethodInfo>>();

            Initialize();

        }

        #endregion

        #region " Methods "


        [ReflectionPermission(SecurityAction.Demand, Unrestricted = true)]
        private void Initialize()
        {

            TargetProperties = typeof(TargetT).GetProperties();
            Names = Array.ConvertAll(TargetProperties, P => P.Name);
            // FindSourceProperty yields null for names SourceT lacks, and the next line drops
            // those, so SourceProperties can be shorter than Names.
            SourceProperties = Array.ConvertAll(Names, FindSourceProperty);
            SourceProperties = Array.FindAll(SourceProperties, P => (P != null));


            // Add throws if two properties report the same name, which would make creating Default
            // throw.
            Array.ForEach(TargetProperties, P => TargetPropertiesDict.Add(P.Name, P));
            Array.ForEach(SourceProperties, P => SourcePropertiesDict.Add(P.Name, P));
        }

        [ReflectionPermission(SecurityAction.Demand, Unrestricted = true)]
        private PropertyInfo FindSourceProperty(string Name)
        {
            // First looks up the exact name among public and non-public instance properties; the
            // member search below runs only when that returns null, and it takes the first
            // property whose name matches exactly.
            PropertyInfo Prop = typeof(SourceT).GetProperty(Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            if (Prop == null)
            {
                MemberInfo[] MI = typeof(SourceT).FindMembers(MemberTypes.Property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, delegate (MemberInfo info, Object filter) { return info.Name == Name; }, null);
                if ((MI != null) && (MI.Length > 0)) Prop = (PropertyInfo)MI[0];
            }
            return Prop;
        }

        /// <summary>
        /// Get is filled from TargetT's map and Set from SourceT's, so Cast(TargetT) reads
        /// target-type properties and writes source-type ones; it returns false when either map
        /// lacks the name.
        /// </summary>
        private bool GetTargetProperties(string Name, out PropertyInfo Get, out PropertyInfo Set)
        {
            Get = null;
            Set = null;

            if (!TargetPropertiesDict.TryGetValue(Name, out Get)) return false;
            if (!SourcePropertiesDict.TryGetValue(Name, out Set)) return false;

            return ((Get != null) && (Set != null));
        }

        /// <summary>
        /// The mirror of GetTargetProperties, used by CastEx: it reads through SourceT's properties
        /// and writes through TargetT's.
        /// </summary>
        private bool GetSourceProperties(string Name, out PropertyInfo Get, out PropertyInfo Set)
        {

            Get = null;
            Set = null;

            if (!SourcePropertiesDict.TryGetValue(Name, out Get)) return false;
            if (!TargetPropertiesDict.TryGetValue(Name, out Set)) return false;

            return ((Get != null) && (Set != null));
        }


        #endregion

        #region "Helpers"

        /// <summary>
        /// CastEx builds a TargetT from a SourceT and Cast does the reverse; both return null for a
        /// null argument.
        /// </summary>
        public TargetT CastEx(SourceT value) { return this.Cast<SourceT, TargetT>(value, GetSourceProperties); }
        public SourceT Cast(TargetT value) { return this.Cast<TargetT, SourceT>(value, GetTargetProperties); }

        [ReflectionPermission(SecurityAction.Demand, Unrestricted = true)]
        private B Cast<A, B>(A value, GetPropertiesDelegate GetPropertiesMethod)
            where A : class, new()
            where B : class, new()
        {

            if (value == null || GetPropertiesMethod == null) return null;

            B Target = new B();

            lock (value)
            {

                foreach (string Name in Names)
                {

                    PropertyInfo From;
                    PropertyInfo To;
                    object V;

                    if (!GetPropertiesMethod(Name, out From, out To)) continue;
                    // Write-only, read-only and indexed properties are skipped, so the new object
                    // keeps its default value for them.
                    if (!From.CanRead || !To.CanWrite || From.GetIndexParameters().Length > 0 || To.GetIndexParameters().Length > 0) continue;

                    V = From.GetValue(value, null);

                    // A null value is written as null even when the types differ; equal types copy
                    // the reference itself, so reference-typed values end up shared between both
                    // objects.
                    if (object.ReferenceEquals(V, null)) To.SetValue(Target, null, null);
                    else if (To.PropertyType.Equals(From.PropertyType)) To.SetValue(Target, V, null);
                    else
                    {
                        // If the source is an array but the destination is not, nothing is
                        // assigned for this property.
                        if (From.PropertyType.IsArray)
                        {
                            if (To.PropertyType.IsArray)
                            {
                                // The new array has the source's length and is assigned even when
                                // no element operator exists, holding only default elements; for
                                // example, a three-element source with no operator gives three
                                // defaults. Null source elements also leave their slots at
                                // default.
                                Array T = Array.CreateInstance(To.PropertyType.GetElementType(), ((Array)V).Length);
                                MethodInfo Cast = this.GetCastingOperator(From.PropertyType.GetElementType(), To.PropertyType.GetElementType());
                                if (Cast != null)
                                {
                                    for (Int32 Index = 0; Index < T.Length; Index++)
                                    {
                                        object Element = ((Array)V).GetValue(Index);
                                        if (object.ReferenceEquals(Element, null)) continue;
                                        // Conversion operators are static, so Invoke ignores its
                                        // first argument and the element travels as the single
                                        // parameter.
                                        object ConvertedElement = Cast.Invoke(Element, new object[] { Element });
                                        T.SetValue(ConvertedElement, Index);
                                    }
                                }
                                To.SetValue(Target, T, null);
                            }
                        }
                        else
                        {
                            MethodInfo Cast = this.GetCastingOperator(From.PropertyType, To.PropertyType);
                            // With no operator the property keeps the default value it had when B
                            // was created.
                            if ((Cast == null) || object.ReferenceEquals(V, null)) continue;
                            object Converted = Cast.Invoke(V, new object[] { V });
                            To.SetValue(Target, Converted, null);
                        }
                    }

                }

            }

            return Target;
        }

        [ReflectionPermission(SecurityAction.Demand, Unrestricted = true)]
        private MethodInfo GetCastingOperator(Type A, Type B)
        {
            Dictionary<Type, MethodInfo> Sources;

            MethodInfo M = default(MethodInfo);

            // The nested cache maps source type to destination type to operator; both copy
            // directions of this instance share it, hence the lock.
            lock (CastingOperators)
            {
                if (!CastingOperators.TryGetValue(A, out Sources))
                {
                    Sources = new Dictionary<Type, MethodInfo>();
                    CastingOperators.Add(A, Sources);
                }
                if (!Sources.TryGetValue(B, out M))
                {
                    // A's public members are searched first and then B's, since a conversion
                    // operator may be declared on either type. Only hits are cached, so a pair
                    // without an operator is searched again on every call.
                    MemberInfo[] Members = A.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);

                    if (Members.Length > 0) M = (MethodInfo)Array.Find(Members, M1 => this.IsCastingOperator(M1, A, B));

                    if (M == null)
                    {
                        Members = B.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
                        if (Members.Length > 0) M = (MethodInfo)Array.Find(Members, M1 => this.IsCastingOperator(M1, A, B));
                    }
                    if (M != null) Sources.Add(B, M);
                }
            }

            return M;
        }

        [ReflectionPermission(SecurityAction.Demand, Unrestricted = true)]
        private bool IsCastingOperator(MemberInfo M, Type A, Type B)
        {
            // Matches only a method named op_Implicit or op_Explicit whose return type is exactly
            // B and whose single parameter is exactly A; base or derived types do not match.
            if (!((M.Name == "op_Implicit") || (M.Name == "op_Explicit")) || (M.MemberType != MemberTypes.Method)) return false;

            MethodInfo MI = (MethodInfo)M;
            ParameterInfo[] Params = MI.GetParameters();

            if (!MI.ReturnType.Equals(B)) return false;

            return ((Params.Length == 1) && Params[0].ParameterType.Equals(A));
        }

        #endregion

        #region " Fields "


        /// <summary>
        /// Created when this generic pair is first used, so the property reflection for the two
        /// types runs once per pair.
        /// </summary>
        public static readonly Casting<TargetT, SourceT> Default = new Casting<TargetT, SourceT>();

        private readonly Dictionary<string, PropertyInfo> TargetPropertiesDict;
        private readonly Dictionary<string, PropertyInfo> SourcePropertiesDict;

        private readonly Dictionary<Type, Dictionary<Type, MethodInfo>> CastingOperators;
        private string[] Names;
        private PropertyInfo[] SourceProperties;
        private PropertyInfo[] TargetProperties;


        private delegate bool GetPropertiesDelegate(string Name, out PropertyInfo Get, out PropertyInfo Set);
        #endregion
    }

}
