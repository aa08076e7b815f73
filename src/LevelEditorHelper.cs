/*
 * Turns an editor node graph into serializable, index-based data, and walks that data at run time
 * to pick platform groups. LoadCanvasToData rebuilds platformGroupCanvasData from
 * platformGroupCanvas and platformGroupContainer. After that, GetStartNode and GetNextNode read
 * only the flattened lists. Both pickers keep history so that, when there is more than one choice,
 * the same choice position is not drawn twice in a row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class LevelEditorHelper : MonoBehaviour {
    public PlatformGroupContainer platformGroupContainer;
    public InfiniteObjectManager infiniteObjectManager;
    /// <summary>
    /// Set in Awake, so if several helpers exist in a scene, the last one to wake is kept.
    /// </summary>
    public static LevelEditorHelper instance;
    public PlatformGroupCanvasData platformGroupCanvasData;
    public PlatformGroupCanvas platformGroupCanvas;
    public GUIStyle platformNodeButtonStyle;
    /// <summary>
    /// Holds the position within startnodeIndices chosen by the previous GetStartNode call, not a
    /// node index. The value -1 means nothing has been picked yet, so the first call never redraws.
    /// </summary>
    public int startNodeIndexHistory=-1;
    void Awake() {
        instance = this;
    }
    void Update () {
	
	}
    // Get A Nect Node From the Current Active Node According to the Coonection Datas They Stored in the PlatformGroupCanvasData
    public int GetNextNode(int activeNode) {

       
            // Random.Range with int bounds excludes the upper bound, so value is a valid position
            // in forwardExitNodes whenever that list has entries.
            int value = UnityEngine.Random.Range(0, platformGroupCanvasData.nodes[activeNode].forwardExitNodes.Count);
            if (platformGroupCanvasData.nodes[activeNode].forwardExitNodes != null && platformGroupCanvasData.nodes[activeNode].forwardExitNodes.Count>0)
            {
                if (platformGroupCanvasData.nodes[activeNode].forwardExitNodes.Count>1) 
                {
                    // With two or more exits, the draw repeats until the position differs from the
                    // node's historyIndex. For example, with three exits and historyIndex 1, only
                    // 0 or 2 can be returned. With a single exit this loop could never end, so it
                    // is skipped and historyIndex stays unchanged.
                    while (platformGroupCanvasData.nodes[activeNode].historyIndex == value) {
                        value = UnityEngine.Random.Range(0, platformGroupCanvasData.nodes[activeNode].forwardExitNodes.Count);
                    }
                    platformGroupCanvasData.nodes[activeNode].historyIndex = value;
                }
              
                return platformGroupCanvasData.nodes[activeNode].forwardExitNodes[value];
            }else if(platformGroupCanvasData.nodes[activeNode].reversedExitNodes != null && platformGroupCanvasData.nodes[activeNode].reversedExitNodes.Count>0)
            {
                // Reversed exits are used only when the node has no forward exits. They go through
                // the same redraw rule and share the same historyIndex field.
                value= UnityEngine.Random.Range(0, platformGroupCanvasData.nodes[activeNode].reversedExitNodes.Count);
                if (platformGroupCanvasData.nodes[activeNode].reversedExitNodes.Count > 1) {
                    while (platformGroupCanvasData.nodes[activeNode].historyIndex == value) {
                        value = UnityEngine.Random.Range(0, platformGroupCanvasData.nodes[activeNode].reversedExitNodes.Count);
                    }
                    platformGroupCanvasData.nodes[activeNode].historyIndex = value;
                }
              
                return platformGroupCanvasData.nodes[activeNode].reversedExitNodes[value];
            }
            else
            {
                // Neither exit list has entries, so the walk cannot continue from this node, and 0
                // is returned as a fallback.
                Debug.LogError("Node " + activeNode + " Is Blocker");
                return 0;
            }
        
       
    }
    // Get Start Node From platformGroupCanvasData
    // Start Node is Randomly choosed each time according to startNodeIndexHistory
    public int GetStartNode() {
     
            // Uses the same draw-and-redraw scheme as GetNextNode, but the history lives in
            // startNodeIndexHistory instead of on a node.
            int value =UnityEngine.Random.Range(0, platformGroupCanvasData.startnodeIndices.Count);

        if (platformGroupCanvasData.startnodeIndices.Count > 1)
        {
            while (value == startNodeIndexHistory)
            {
                value = UnityEngine.Random.Range(0, platformGroupCanvasData.startnodeIndices.Count);
            }
        }
       
            // The drawn position is stored first and then used to look up the actual node index in
            // startnodeIndices.
            startNodeIndexHistory = value;

            return platformGroupCanvasData.startnodeIndices[startNodeIndexHistory];
    }
    public void LoadCanvasToData() {
        platformGroupCanvasData.nodes.Clear();

        List<BasePlatformGroupNode> temp=new List<BasePlatformGroupNode>();
        for (int i = 0; i < platformGroupCanvas.nodes.Count; i++){
            temp.Add(platformGroupCanvas.nodes[i]);
        }
        // Data nodes are added in canvas order, so position i in platformGroupCanvasData.nodes
        // matches position i in platformGroupCanvas.nodes. Each exit is stored as the IndexOf
        // position of the connected node's body in the canvas list.
        for (int i = 0; i < platformGroupCanvas.nodes.Count; i++) {
            PlatformGroupNodeData tempPlatformGroupNodeData = new PlatformGroupNodeData();
            if ( platformGroupCanvas.nodes[i] is PlatformGroupNode) {
                tempPlatformGroupNodeData.nodetype = NodeType.transition;
                // Transition nodes record both directions: toNextOUT connections become forward
                // exits and toPreviousOut connections become reversed exits.
                for (int j = 0; j < ((PlatformGroupNode)platformGroupCanvas.nodes[i]).toNextOUT.connections.Count; j++) {
                    tempPlatformGroupNodeData.forwardExitNodes.Add(platformGroupCanvas.nodes.IndexOf(((PlatformGroupNode)platformGroupCanvas.nodes[i]).toNextOUT.connections[j].body));
                }
                for (int j = 0; j < ((PlatformGroupNode)platformGroupCanvas.nodes[i]).toPreviousOut.connections.Count; j++) {
                    tempPlatformGroupNodeData.reversedExitNodes.Add(platformGroupCanvas.nodes.IndexOf(((PlatformGroupNode)platformGroupCanvas.nodes[i]).toPreviousOut.connections[j].body));
                }
            }
            if (platformGroupCanvas.nodes[i] is PlatformGroupStart) {
                tempPlatformGroupNodeData.nodetype = NodeType.start;
                // Start nodes record only forward exits.
                for (int j = 0; j < ((PlatformGroupStart)platformGroupCanvas.nodes[i]).toNextOUT.connections.Count; j++) {
                    tempPlatformGroupNodeData.forwardExitNodes.Add(platformGroupCanvas.nodes.IndexOf(((PlatformGroupStart)platformGroupCanvas.nodes[i]).toNextOUT.connections[j].body));
                }
            }
            if (platformGroupCanvas.nodes[i] is PlatformGroupEnd) {
                tempPlatformGroupNodeData.nodetype = NodeType.end;
                // End nodes record only reversed exits, so GetNextNode leaves them through its
                // reversedExitNodes branch.
                for (int j = 0; j < ((PlatformGroupEnd)platformGroupCanvas.nodes[i]).toPreviousOut.connections.Count; j++) {
                    tempPlatformGroupNodeData.reversedExitNodes.Add(platformGroupCanvas.nodes.IndexOf(((PlatformGroupEnd)platformGroupCanvas.nodes[i]).toPreviousOut.connections[j].body));
                }
            }
            tempPlatformGroupNodeData.difficulty =platformGroupCanvas.nodes[i].difficulty;
            tempPlatformGroupNodeData.groupIndex = platformGroupCanvas.nodes[i].groupIndex;
            platformGroupCanvasData.nodes.Add(tempPlatformGroupNodeData);
        }

        // Must run after the loop, because SetStartNodeIndices scans the nodetype values set
        // above.
        SetStartNodeIndices();
        SetPlatformGroupData();
    }

    //Store Start Node Indices In platformGroupCanvasData->startnodeIndices
    public void SetStartNodeIndices() {
       
        // Cleared first so that repeated calls do not append duplicate start indices.
        platformGroupCanvasData.startnodeIndices.Clear();
        for (int i = 0; i < platformGroupCanvasData.nodes.Count; i++) {
            if (platformGroupCanvasData.nodes[i].nodetype == NodeType.start) {
                platformGroupCanvasData.startnodeIndices.Add(i);
            }
        }
       

    }
    //Store PlatformGroupData To platformGroupCanvasData->platformGroupDatas
    public void SetPlatformGroupData() {

        // Rebuilt from scratch on each call, with one entry per group in
        // platformGroupContainer.groups, in the same order.
        platformGroupCanvasData.platformGroupDatas.Clear();
        for (int i = 0; i < platformGroupContainer.groups.Length; i++) {
            PlatformGroupData tempPlatformGroupData = new PlatformGroupData();
            tempPlatformGroupData.difficulty = platformGroupContainer.groups[i].difficulty;
            tempPlatformGroupData.name = platformGroupContainer.groups[i].name;
            tempPlatformGroupData.platformIndices = platformGroupContainer.groups[i].platformIndices;
            platformGroupCanvasData.platformGroupDatas.Add(tempPlatformGroupData);
        }
    }
}
