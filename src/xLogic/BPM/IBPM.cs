/*
 * Declares process-flow operations over xNotation nodes: executing a node within a flow, finding a
 * node or its predecessors or successors by a Guid and string id, and finding the start.
 */
using System;
using System.Collections.Generic;
using xBasic.Common;
using velvoLix.Model.Module.Process;

namespace xLogic.BPM;

public interface IBPM
{
    xResult Execute(xNotation notation, Guid flowId, Guid? parentId);
    List<xNotation> FindPreviouses(xNotation notation);
    List<xNotation> FindPrevioussById(Guid pvid, string id);
    List<xNotation> FindNexts(xNotation notation);
    List<xNotation> FindNextsById(Guid pvid, string id);
    xNotation FindById(Guid pvid, string id);
    xNotation Start(Guid pvid);
}
