using System;

namespace ZentaLor.Data.Models.Annotations
{
    /// <summary>
    /// Specifies assertion type. If the assertion method argument satisfies the condition,
    /// Then the execution continues. Otherwise, execution is assumed to be halted.
    /// </summary>
    public enum AssertionConditionType
    {
        /// <summary>
        /// Marked parameter should be evaluated to true
        /// </summary>
        IS_TRUE,

        /// <summary>
        /// Marked parameter should be evaluated to false
        /// </summary>
        IS_FALSE,

        /// <summary>
        /// Marked parameter should be evaluated to null value
        /// </summary>
        IS_NULL,

        /// <summary>
        /// Marked parameter should be evaluated to not null value
        /// </summary>
        IS_NOT_NULL,
    }

    /// <summary>
    /// Specify some features that can be considered same as usage of the item(s)
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>Default value</summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        /// <summary>Only entity marked with attribute considered used</summary>
        Access = 1,
        /// <summary>Indicates implicit assignment to a member</summary>
        Assign = 2,
        /// <summary>
        /// Indicates implicit instantiation of a type with fixed constructor signature.
        /// That means any unused constructor parameters won't be reported as such.
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,
        /// <summary>Indicates implicit instantiation of a type</summary>
        InstantiatedNoFixedConstructorSignature = 8,
    }

    /// <summary>
    /// Specify what is considered used implicitly
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>Default value</summary>
        Default = Itself,
        /// <summary>Mark attribute's target type to be used implicitly</summary>
        Itself = 1,
        /// <summary>Members of attribute's target type to be used implicitly</summary>
        Members = 2,
        /// <summary>Itself <see cref="Itself"/>and <see cref="Members"/></summary>
        WithMembers = Itself | Members
    }

    /// <summary>
    /// Access kind for an array or collection.
    /// </summary>
    [Flags]
    public enum CollectionAccessType
    {
        /// <summary>
        /// No access
        /// </summary>
        None = 0,

        /// <summary>
        /// Read some value from the collection.
        /// </summary>
        Read = 0x1,

        /// <summary>
        /// Modify existing content of the collection.
        /// </summary>
        ModifyExistingContent = 0x2,

        /// <summary>
        /// Update the content of the collection (or just reordering if that is possible).
        /// </summary>
        UpdatedContent = 0x4 | ModifyExistingContent
    }
}
