/*
 * Serializable note attached to a point; NoteEntry stores the note text as the name and leaves the
 * description empty.
 */
using System;
using ARTS_MODIntf;

namespace ModServTCP
{
    [Serializable]
    class Note : Obj
    {
        private string name;
        private string description;

        public Note(string _name, string _description)
        {
            name = _name;
            description = _description;
        }

        public string GetName()
        {
            return name;
        }
    }
}
