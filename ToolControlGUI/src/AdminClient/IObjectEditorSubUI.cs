using System;

namespace ToolControlGUI.AdminClient
{
    /// <summary>
    /// One part of a main editor (a tab, the info editor, the id card), kept on the main editor's
    /// selection.
    /// </summary>
    public interface IObjectEditorSubUI : IDisposable
    {
        /// <summary>
        /// The user's first change since the selection was loaded.
        /// </summary>
        event Action Changed;

        /// <summary>
        /// Someone else changed the data while this part holds unsaved changes.
        /// </summary>
        event Action ConflictingUpdate;

        /// <summary>
        /// Loads the selected object; permissions is indexed by Permissions, null for none.
        /// </summary>
        void ChangeSelection(int id, bool[] permissions);

        void CreateNew(int homeLocationId, bool[] permissions);
    }
}
