/*
 * A named group of trace-number entries. The group is itself the list, so it can serve directly as
 * one section of a grouped collection. Code, Name and Desc describe the group and are fixed once
 * it is built.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;
using AnimalTrace.Controls;

namespace AnimalTrace.Models
{
    public class TraceNoGroupModel : List<TraceNoModel>
    {
        public string Code { get; private set; }
        public string Name { get; private set; }
        public string Desc { get; private set; }

        /// <summary>
        /// base(traceNos) copies the given items into the group; passing a null list throws
        /// ArgumentNullException.
        /// </summary>
        public TraceNoGroupModel(string code, string name, string desc, List<TraceNoModel> traceNos) : base(traceNos)
        {
            this.Code = code;
            this.Name = name;
            this.Desc = desc;
        }
    }

    public class TraceNoModel
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string Desc { get; set; }
    }
}
