/*
 * Tracks a write-blocking tag. While the tag is set, CheckPermission returns false, and the tag
 * time records when the tag was last turned on.
 */
using System;

namespace ARTS_Modbus
{
    class WriteTag
    {
        private bool tagStatus;
        private System.DateTime tagTime;
        public WriteTag()
        {
            InitTag();
        }
        public void InitTag()
        {
            this.tagStatus = false;
            this.tagTime = System.DateTime.Now;
        }
        /// <summary>
        /// Only a change counts. Setting true again keeps the first time, and clearing the tag
        /// keeps the old time until the next set.
        /// </summary>
        public void SetTag(bool _tagStatus)
        {
            if (tagStatus != _tagStatus)
            {
                tagStatus = _tagStatus;
                if (_tagStatus)
                    tagTime = System.DateTime.Now;
            }
        }
        public void GetTagInfo(out bool _tagStatus, out System.DateTime _tagTime)
        {
            _tagStatus = this.tagStatus;
            _tagTime = this.tagTime;
        }
        public bool CheckPermission()
        {
            return !tagStatus;
        }


    }
}
