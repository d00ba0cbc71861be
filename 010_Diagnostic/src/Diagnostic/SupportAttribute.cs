/*
 * Attribute that names a support contact mail for a type or assembly, plus lookups that resolve
 * it. The Type lookup checks the type's own and inherited attributes, then falls back to its
 * assembly. It caches the result, including null, by full name in a dictionary that the assembly
 * lookup also uses. The object overload forwards the value's runtime type. Any exception is
 * reported through Errors.OnWarning, and the lookup then returns null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Diagnostic
{
	public class SupportAttribute : Attribute
	{
		/// <summary>
		/// Fallback used by SupportService when neither a type nor its assembly has the attribute.
		/// </summary>
		public static readonly SupportAttribute Default = new SupportAttribute() { Mail = "support@support.example" };

		private static Dictionary<string, SupportAttribute> GetCustomAttributeCache;

		private SupportAttribute()
		{
			this.Mail = "";
		}

		public SupportAttribute(string Mail)
		{
			// A null argument becomes "", so Mail is never null.
			this.Mail = Mail ?? "";
		}
		public string Mail { get; private set; }

		[System.Security.Permissions.ReflectionPermission(System.Security.Permissions.SecurityAction.Demand, Unrestricted = true)]
		public static SupportAttribute GetCustomAttribute(object value)
		{
			SupportAttribute att = null;
			try
			{
				if(value != null)
					att = GetCustomAttribute(value.GetType());
			}
			catch(Exception ex)
			{
				Errors.OnWarning(null, ex);
			}
			return att;
		}

		[System.Security.Permissions.ReflectionPermission(System.Security.Permissions.SecurityAction.Demand, Unrestricted = true)]
		public static SupportAttribute GetCustomAttribute(Type type)
		{
			SupportAttribute att = null;
			try
			{
				if(type != null)
				{
					if(GetCustomAttributeCache == null)
						GetCustomAttributeCache = new Dictionary<string, SupportAttribute>(StringComparer.CurrentCulture);
					// A cached null is found here as well, so a type without the attribute is not
					// looked up again.
					if(!GetCustomAttributeCache.TryGetValue(type.FullName ?? "", out att))
					{
						// Passing true makes attributes declared on base classes count; the first
						// one returned is used.
						var attributes = type.GetCustomAttributes(typeof(SupportAttribute), true);
						if(attributes != null && attributes.Length > 0)
						{
							att = (SupportAttribute)attributes[0];
						}

						if(att == null)
							att = GetCustomAttribute(type.Assembly);

						// Types and assemblies share one cache keyed by full name, and a null name
						// maps to the "" key.
						GetCustomAttributeCache.Add(type.FullName ?? "", att);
					}
				}
			}
			catch(Exception ex)
			{
				Errors.OnWarning(null, ex);
			}
			return att;
		}

		[System.Security.Permissions.ReflectionPermission(System.Security.Permissions.SecurityAction.Demand, Unrestricted = true)]
		public static SupportAttribute GetCustomAttribute(Assembly assembly)
		{
			SupportAttribute att = null;
			try
			{
				if(assembly != null)
				{
					if(GetCustomAttributeCache == null)
						GetCustomAttributeCache = new Dictionary<string, SupportAttribute>(StringComparer.CurrentCulture);
					if(!GetCustomAttributeCache.TryGetValue(assembly.FullName ?? "", out att))
					{
						if(Attribute.IsDefined(assembly, typeof(SupportAttribute)))
							att = (SupportAttribute)Attribute.GetCustomAttribute(assembly, typeof(SupportAttribute));
						GetCustomAttributeCache.Add(assembly.FullName ?? "", att);
					}
				}
			}
			catch(Exception ex)
			{
				Errors.OnWarning(null, ex);
			}
			return att;
		}
	}
}
