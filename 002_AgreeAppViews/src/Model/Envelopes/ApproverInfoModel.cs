/*
 * Flattens a workflow result into ordered approver rows for display and derives a status icon for
 * each row. Rows follow hierarchy number first and then the approver order within each hierarchy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AgreeApp.Logics.ApiDefinitions.Workflow;
using AgreeApp.Logics.Enums;

namespace AgreeApp.Views.Model.Envelopes
{
    /// <summary>
    /// One approver row of a workflow (/sp/workflow/get), shown on the document and workflow details.
    /// </summary>
    public class ApproverInfoModel
    {
        public int HierachyNo { get; set; }

        public string UserId { get; set; }

        public string WorkflowToken { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public DateTime? ApprovedDateDisplay { get; set; }

        public WorkflowApplyStatus ApprovalStatus { get; set; }

        public string Comment { get; set; }

        public bool IsVisibleLineSeparator { get; set; }

        /// <summary>
        /// Only Approved and Rejected have their own icons; every other status shows the waiting
        /// icon.
        /// </summary>
        public string IconStatus => ApprovalStatus switch
        {
            WorkflowApplyStatus.Approved => "completed",
            WorkflowApplyStatus.Rejected => "workflow_reject",
            _ => "waiting",
        };

        /// <summary>
        /// Every approver of every hierarchy in order; the last row has no separator.
        /// </summary>
        public static List<ApproverInfoModel> FromWorkflow(WorkflowGetResult workflow)
        {
            // A null workflow, hierarchy list or approver list counts as empty. OrderBy is stable,
            // so approvers keep their list order inside a hierarchy. For example, hierarchy 2 with
            // [C] and hierarchy 1 with [A, B] give A, B, C.
            var list = (workflow?.HierachyList ?? new List<Hierachy>()).OrderBy(h => h.HierachyNo)
                .SelectMany(h => (h.ApproverList ?? new List<Approver>()).Select(a => new ApproverInfoModel
                {
                    HierachyNo = h.HierachyNo, UserId = a.UserId, WorkflowToken = a.WorkflowToken, Name = a.Name, Email = a.Email,
                    ApprovedDateDisplay = a.ApplyDateTime, ApprovalStatus = a.ApplyStatus, Comment = a.Comment, IsVisibleLineSeparator = true,
                })).ToList();
            // The guard is needed because ^1 on an empty list would throw.
            if (list.Count > 0)
                list[^1].IsVisibleLineSeparator = false;
            return list;
        }
    }
}
