/*
 * A plain holder that pairs a reminder time string with an item ID. Both start as empty strings,
 * not null, so callers can compare them straight away.
 */
using System;

namespace miniAlert
{
    //日程提醒的缓存项：提醒时间（yyyy-MM-dd HH:mm）和日程的 UNID
    public class AlertData
    {
        private string m_sDateTime;
        private string m_sID;

        public AlertData()
        {
            m_sDateTime = "";
            m_sID = "";
        }

        public string sDateTime
        {
            get { return m_sDateTime; }
            set { m_sDateTime = value; }
        }

        public string sID
        {
            get { return m_sID; }
            set { m_sID = value; }
        }
    }
}
