/*
 * Holds one project path in a selectable list, keeps an already opened project unselected, and
 * reports each selection change back to the shell view model.
 */
using System;
using System.Linq.Expressions;
using Caliburn.Micro;

namespace Ixvetia.Standalone.Shell.Model
{
    public class ProjectItem : Screen
    {
        private bool _IsSelected;
        public string ProjectPath { get; set; }
        public bool IsProjectAlreadyOpened { get; set; }

        public bool IsSelected
        {
            get => _IsSelected;
            set
            {
                // Example: with IsProjectAlreadyOpened true, setting true stores false, yet the
                // notification and the shell callback still run.
                _IsSelected = IsProjectAlreadyOpened ? false : value;
                NotifyOfPropertyChange(() => IsSelected);
                if (ShellViewModel != null)
                {
                    ShellViewModel.UpdateIsSelectedProperties();
                }
            }
        }

        public IShellViewModel ShellViewModel { get; }

        public ProjectItem(string projectPath = "", bool isProjectAlreadyOpened = false, bool isSelected = false, IShellViewModel svm = null)
        {
            ProjectPath = projectPath;
            IsProjectAlreadyOpened = isProjectAlreadyOpened;
            // Assigned before IsSelected so the initial selection already reaches the shell view
            // model's UpdateIsSelectedProperties.
            ShellViewModel = svm;
            IsSelected = isSelected;
        }

        public override bool Equals(object obj)
        {
            ProjectItem wh2 = obj as ProjectItem;
            // Paths compare case-insensitively, so "C:\P.xml" and "c:\p.xml" match when both items
            // agree on IsProjectAlreadyOpened; a null or non-ProjectItem argument yields false.
            if (string.Equals(wh2?.ProjectPath?.ToLower(), ProjectPath?.ToLower()))
            {
                return wh2?.IsProjectAlreadyOpened == IsProjectAlreadyOpened;
            }
            return false;
        }
    }
}
