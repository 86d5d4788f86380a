/*
 * Typed wrapper over System.WeakReference: Target and IsAlive hide the base members with new, cast
 * the target to T, and turn an InvalidOperationException from the base into null or false. Because
 * the members are hidden rather than overridden, code that holds the object as a plain
 * WeakReference gets the base behavior.
 */
using System;

namespace DALDARA.Mobile.Foundation
{
	/// <summary>
	/// Provides a generic implementation of a WeakReference
	/// </summary>
	/// <typeparam name="T">The type of the generic reference</typeparam>
	public class WeakReference<T> : WeakReference where T : class
	{
		#region Constructors
		/// <summary>
		/// Instantiates a new <see cref="WeakReference{T}"/>
		/// </summary>
		/// <param name="target">The target of this <see cref="WeakReference{T}"/></param>
		public WeakReference(T target)
			: base(target)
		{
		}

		/// <summary>
		/// Instantiates a new <see cref="WeakReference{T}"/>
		/// </summary>
		/// <param name="target">The target of this <see cref="WeakReference{T}"/></param>
		/// <param name="trackResurrection">
		/// Indicates when to stop tracking the object. If true it tracks the object 
		/// after it's been finalized; if false it only tracks it until finalization.
		/// </param>
		public WeakReference(T target, bool trackResurrection)
			: base(target, trackResurrection)
		{
		}
		#endregion

		#region Public properties

		/// <summary>
		/// Gets or sets the Target of the weak reference
		/// </summary>
		public new T Target
		{
			get
			{
				try
				{
					// A target that has been collected reads back as null.
					return (T)base.Target;
				}
				catch (InvalidOperationException)
				{
					return null;
				}
			}
			set
			{
				base.Target = value;
			}
		}

		/// <summary>
		/// Gets an indication of whether the <see cref="WeakReference{T}"/> is alive
		/// </summary>
		public new bool IsAlive
		{
			get
			{
				try
				{
					return base.IsAlive;
				}
				catch (InvalidOperationException)
				{
					return false;
				}
			}
		}
		#endregion
	}
}
