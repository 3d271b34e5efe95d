/*
 * A tree node carrying four display strings and a list of child nodes, for use with data binding.
 * Each string setter stores the value and raises PropertyChanged with the property's name only
 * when the value actually changes. HasChildren treats a null list like an empty one, and Equals
 * compares the strings and the child list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OBDATEC
{
    public class FileTreeNode : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Children starts as an empty list so HasChildren and Equals can read Count on a new node.
        /// </summary>
        public FileTreeNode()
        {
            Children = new List<FileTreeNode>();
        }

        private string _name = "";
        /// <summary>
        /// 节点名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                // String inequality here is ordinal, so assigning an equal string raises no event.
                if (_name != value)
                {
                    _name = value;

                    OnPropertyChanged("Name");
                }
            }
        }

        private string _displayName = "";
        /// <summary>
        /// 显示名称
        /// </summary>
        public string DispayName
        {
            get { return _displayName; }
            set
            {
                if (_displayName != value)
                {
                    _displayName = value;

                    // The event carries the property's own spelling, DispayName, which bindings
                    // must also use as their path.
                    OnPropertyChanged("DispayName");
                }
            }
        }

        private string _icon = "";
        /// <summary>
        /// 图标
        /// </summary>
        public string Icon
        {
            get { return _icon; }
            set
            {
                if (_icon != value)
                {
                    _icon = value;

                    OnPropertyChanged("Icon");
                }
            }
        }

        /// <summary>
        /// This field is public; writing it directly skips the change check and raises no
        /// PropertyChanged, unlike the AnalysizeFlag setter.
        /// </summary>
        public string _analysizedflag = "";
        /// <summary>
        /// 分析过的标记
        /// </summary>
        public string AnalysizeFlag
        {
            get { return _analysizedflag; }
            set
            {
                if (_analysizedflag != value)
                {
                    _analysizedflag = value;

                    OnPropertyChanged("AnalysizeFlag");
                }
            }
        }


        /// <summary>
        /// 文件节点,测点
        /// </summary>
        public List<FileTreeNode> Children
        {
            get;
            set;
        }

        public bool HasChildren()
        {
            // A null list and an empty list both count as having no children.
            if (Children == null || Children.Count == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Equal when the four string properties and the child count match and each child is the
        /// same object. Children are compared by reference, not with Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool bRet = false;
            FileTreeNode node = obj as FileTreeNode;

            if (null == node)
                return bRet;

            if (node.Name == Name && node.DispayName == DispayName && node.Icon == Icon && node.AnalysizeFlag == AnalysizeFlag && node.Children.Count == Children.Count)
            {
                bRet = true;
                for (int i = 0; i < node.Children.Count; i++)
                {
                    if (node.Children[i] != Children[i])
                        bRet = false;
                }
            }

            return bRet;
        }


        #region--析构函数
        /// <summary>
        /// Runs on the garbage collector's finalizer thread; it empties the child list and drops
        /// the reference to it.
        /// </summary>
        ~FileTreeNode()
        {
            if (Children.Count > 0)
            {
                Children.Clear();
            }
            
            Children = null;
            
        }
        #endregion

        #region PropertyChanged
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null and nothing is raised.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
