/*
 * Compares two objects by one property, found by name through reflection among public and
 * non-public instance properties. Int16, Int32, double, DateTime, string and bool properties are
 * compared; a property of any other type makes every pair compare equal. The constructor is
 * private, so instances come only from FromProperty.
 */
using System;
using System.Collections.Generic;

using System.Reflection;
using System.Collections;

namespace GrapeCity.Competition.Maze.Utils
{
	class ListComparer<T> : IComparer<T>
	{
		private readonly string propertyName;
		ListComparer(string PropertyName)
		{
			this.propertyName = PropertyName;
		}
		public int Compare(T x, T y)
		{

			// The property is looked up on each call; a name T does not have leaves propertyInfo
			// null.
			PropertyInfo propertyInfo = typeof(T).GetProperty(propertyName,
				BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);

			// Int16, Int32 and double values compare as numbers after a round trip through their
			// text; DateTime values compare as they are, to the tick.
			if (propertyInfo.PropertyType == typeof(Int16))
			{
				Int16 xValue = 0;
				Int16 yValue = 0;

				if (propertyInfo.GetValue(x, null) != null)
				{
					xValue = Convert.ToInt16(propertyInfo.GetValue(x, null).ToString());
				}

				if (propertyInfo.GetValue(y, null) != null)
				{
					yValue = Convert.ToInt16(propertyInfo.GetValue(y, null).ToString());
				}

				return xValue.CompareTo(yValue);
			}

			if (propertyInfo.PropertyType == typeof(Int32))
			{
				Int32 xValue = 0;
				Int32 yValue = 0;

				if (propertyInfo.GetValue(x, null) != null)
				{
					xValue = Convert.ToInt32(propertyInfo.GetValue(x, null).ToString());
				}

				if (propertyInfo.GetValue(y, null) != null)
				{
					yValue = Convert.ToInt32(propertyInfo.GetValue(y, null).ToString());
				}

				return xValue.CompareTo(yValue);
			}

			if (propertyInfo.PropertyType == typeof(double))
			{
				double xValue = 0;
				double yValue = 0;

				if (propertyInfo.GetValue(x, null) != null)
				{
					xValue = Convert.ToDouble(propertyInfo.GetValue(x, null).ToString());
				}

				if (propertyInfo.GetValue(y, null) != null)
				{
					yValue = Convert.ToDouble(propertyInfo.GetValue(y, null).ToString());
				}

				return xValue.CompareTo(yValue);
			}

			if (propertyInfo.PropertyType == typeof(DateTime))
			{
				DateTime xValue = DateTime.Now;
				DateTime yValue = DateTime.Now;

				if (propertyInfo.GetValue(x, null) != null)
				{
					xValue = (DateTime)propertyInfo.GetValue(x, null);
				}

				if (propertyInfo.GetValue(y, null) != null)
				{
					yValue = (DateTime)propertyInfo.GetValue(y, null);
				}

				return xValue.CompareTo(yValue);
			}

			// Booleans are compared as their text, so false ("False") sorts before true ("True");
			// a null string counts as empty, so null and "" compare equal.
			if (propertyInfo.PropertyType == typeof(string) || propertyInfo.PropertyType == typeof(bool))
			{
				string xValue = string.Empty;
				string yValue = string.Empty;

				if (propertyInfo.GetValue(x, null) != null)
				{
					xValue = propertyInfo.GetValue(x, null).ToString();
				}

				if (propertyInfo.GetValue(y, null) != null)
				{
					yValue = propertyInfo.GetValue(y, null).ToString();
				}

				return xValue.CompareTo(yValue);
			}
			// Unsupported property types leave the order unchanged by reporting equality.
			return 0;
		}

		internal static IComparer<T> FromProperty(string propertyName)
		{
			return new ListComparer<T>(propertyName);
		}
	}
}
