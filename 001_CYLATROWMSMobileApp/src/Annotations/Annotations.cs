/*
 * Declares two empty marker attributes for nullability and four enums describing assertions,
 * collection access and implicit use; the three marked [Flags] combine by bitwise OR.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Annotations
{
    /// <summary>
    /// The marked element is never null.
    /// </summary>
    public sealed class NotNullAttribute : Attribute
    {
    }

    /// <summary>
    /// The marked element may be null.
    /// </summary>
    public sealed class CanBeNullAttribute : Attribute
    {
    }

    public enum AssertionConditionType
    {
        IS_TRUE = 0,
        IS_FALSE = 1,
        IS_NULL = 2,
        IS_NOT_NULL = 3,
    }

    [Flags]
    public enum CollectionAccessType
    {
        None = 0,
        Read = 1,
        ModifyExistingContent = 2,
        UpdatedContent = 6,
    }

    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default is 7, the OR of Access (1), Assign (2) and fixed-signature instantiation (4).
        /// </summary>
        Default = 7,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8,
    }

    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = 1,
        Itself = 1,
        Members = 2,
        /// <summary>
        /// WithMembers is 3, Itself plus Members.
        /// </summary>
        WithMembers = 3,
    }
}
