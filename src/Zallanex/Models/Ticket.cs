/*
 * Serializable plain data holder for a ticket's id, creation and finish times, author id and
 * impact payload.
 */
using System;

namespace Zallanex.Models
{
    [Serializable]
    public class Ticket
    {
        public int id { get; set; }
        public double createTime { get; set; }
        public double finishTime { get; set; }
        public string authorId { get; set; }
        public string impact { get; set; }
    }
}
