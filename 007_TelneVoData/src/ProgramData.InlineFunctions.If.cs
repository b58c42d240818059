/*
 * Implements a conditional inline function: the first argument is a condition string, and only the
 * second or the third argument is then translated recursively and returned. Conditions are parsed
 * into a flat list of OR alternatives. Each alternative is an IfCondNode whose own comparison and
 * all of whose children must hold, so && chains become children and || splits become separate
 * nodes. TestIf evaluates such a list, and SelectIfBits walks the same trees to collect the bits
 * the comparisons refer to.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TelneVo.Library;
using static TelneVo.Library.Exceptions;

namespace TelneVo.Data
{
    /// <summary>
    /// Represents #{if({0},{1},{2})} command usage.
    /// </summary>
    public class InlineIf : InlineFunction
    {
        const string MyName = "_if";

        public static InlineFunction Function
            => Find(MyName);

        public InlineIf() : base(MyName) { }

        protected override object Action(
            CustomArgCallback callback,
            object cbdata,
            params object[] args
            )
        {
            // Three arguments are required, and any beyond the third are ignored.
            if (args.Length < 3)
            {
                throw New<ArgumentOutOfRangeException>();
            }

            // The condition is not put through TranslateArgs here, because each hand is translated
            // inside IsTrue; the branch that is not chosen is never translated.
            var _chosen = TestIf(args[0].ToString(), callback, cbdata) ? args[1] : args[2];

            return TranslateRecursive(_chosen.ToString(), callback, cbdata);
        }

        /// <summary>
        /// Represents the condition tree.
        /// </summary>
        public class IfCondNode
        {
            public enum OprType
            {
                EQ  = 0,    // ==
                NEQ = 1,    // !=
                GT  = 2,    // >
                GE  = 3,    // >=
                LT  = 4,    // <
                LE  = 5,    // <=
            }

            public string
                Expr            { get; private set; }
            public OprType
                Opr             { get; private set; }
            public string
                LeftHand        { get; private set; }
            public string
                RightHand       { get; private set; }

            public IEnumerable<IfCondNode>
                Children
                {
                    get { return m_Children; }
                }
            public bool
                HasChild
                => Children.NotEmpty();

            public string[]
                AllHands
                => new string[] { LeftHand, RightHand };

            /// <summary>
            /// Holds the child comparisons ANDed with this node. Both add methods insert at the
            /// front, so AddChildren with b then c leaves c before b.
            /// </summary>
            LinkedList<IfCondNode>
                m_Children = new LinkedList<IfCondNode>();

            /// <summary>
            /// Private, so nodes are built only through Create, which parses the expression into an
            /// operator and two hands.
            /// </summary>
            IfCondNode()
            {
            }

            public void AddChild(IfCondNode child)
            {
                m_Children.AddFirst(child);
            }

            public void AddChildren(IEnumerable<IfCondNode> children)
            {
                foreach (var _c in children)
                {
                    m_Children.AddFirst(_c);
                }
            }

            public bool IsTrue(CustomArgCallback callback, object cbdata)
            {
                if (HasChild)
                {
                    // A child that evaluates false makes the whole chain false before this node's
                    // own hands are translated. Children are tested in list order, and testing
                    // stops at the first false one.
                    if (Children.Any(_child => _child.IsFalse(callback, cbdata)))
                    {
                        return false;
                    }
                }

                string
                    _lefthand  = TranslateRecursive(LeftHand,  callback, cbdata).ToString();
                string
                    _righthand = TranslateRecursive(RightHand, callback, cbdata).ToString();
                // Every operator is decided from the sign of this single comparison result; for
                // example, GE holds when it is zero or positive.
                int
                    _compRes   = _lefthand.NumericCompareTo(_righthand);

                switch (Opr)
                {
                    case OprType.EQ:
                        return _compRes == 0;
                    case OprType.NEQ:
                        return _compRes != 0;
                    case OprType.GT:
                        return _compRes > 0;
                    case OprType.GE:
                        return _compRes >= 0;
                    case OprType.LT:
                        return _compRes < 0;
                    case OprType.LE:
                        return _compRes <= 0;
                    default:
                        throw New<FormatException>();
                }
            }

            public bool IsFalse(CustomArgCallback callback, object cbdata)
                => !IsTrue(callback, cbdata);

            public static void ParseExpr(string expr, out OprType opr, out string lefthand, out string righthand)
            {
                expr = expr.TrimDoubleQutoes();

                int _exprIdx;
                int _oprLen = 2;

                // Operators are tried in a fixed order rather than by position, and the
                // two-character ones come before > and <. So "a>=5" finds >= at index 1 and yields
                // GE with hands "a" and "5", instead of splitting at > and leaving "=5" as the
                // right hand.
                if ((_exprIdx = expr.IndexOf("==")) >= 0)
                {
                    opr = OprType.EQ;
                }
                else if ((_exprIdx = expr.IndexOf("!=")) >= 0)
                {
                    opr = OprType.NEQ;
                }
                else if ((_exprIdx = expr.IndexOf(">=")) >= 0)
                {
                    opr = OprType.GE;
                }
                else if ((_exprIdx = expr.IndexOf("<=")) >= 0)
                {
                    opr = OprType.LE;
                }
                else if ((_exprIdx = expr.IndexOf(">")) >= 0)
                {
                    opr = OprType.GT;
                    _oprLen = 1;
                }
                else if ((_exprIdx = expr.IndexOf("<")) >= 0)
                {
                    opr = OprType.LT;
                    _oprLen = 1;
                }
                else
                {
                    // Text with none of the six operators cannot become a node and throws
                    // InvalidExpressionException.
                    throw New<InvalidExpressionException>();
                }

                // Both hands are trimmed, so spacing around the operator does not matter.
                lefthand    = expr.Substring(0, _exprIdx).Trim();
                righthand   = expr.Substring(_exprIdx + _oprLen).Trim();
            }

            public static IfCondNode Create(string expr)
            {
                var _optype = default(OprType);
                var _lefthand = default(string);
                var _righthand = default(string);

                ParseExpr(expr, out _optype, out _lefthand, out _righthand);
                return new IfCondNode()
                {
                    Expr = expr,
                    Opr = _optype,
                    LeftHand = _lefthand,
                    RightHand = _righthand,
                };
            }
        }

        public static IfCondNode[] ParseIf(string expr)
        {
            // An empty or otherwise not meaningful condition yields no nodes, which TestIf treats
            // as true.
            if (expr.IsNotMeaningful())
            {
                return new IfCondNode[0];
            }

            return createIfCondTree(expr).ToArray();
        }

        public static bool TestIf(string expr, CustomArgCallback callback = null, object cbdata = null)
        {
            var _conds = ParseIf(expr);

            if (_conds.NullOrEmpty())
            {
                return true;
            }

            // The nodes are OR alternatives, so one true chain is enough, and the nodes after it
            // are then not evaluated.
            return _conds.Any(_ifCondNode => _ifCondNode.IsTrue(callback, cbdata));
        }

        public static ProgramData.Bit[] SelectIfBits(string expr, ProgramData.Slave slave = null)
        {
            var _condTrees = ParseIf(expr);

            if (_condTrees.NullOrEmpty())
            {
                return new ProgramData.Bit[0];
            }

            // Bits are gathered from the hands of every node and of all its children, with
            // duplicates removed across the whole condition.
            return _condTrees
                .SelectMany(_ifCondNode => selectIfBits(_ifCondNode, slave))
                .Distinct()
                .ToArray()
                ;
        }

        private static IEnumerable<ProgramData.Bit> selectIfBits(IfCondNode ifCondNode, ProgramData.Slave slave)
        {
            if (ifCondNode.HasChild)
            {
                return selectIfBits(ifCondNode.AllHands, slave)
                    .Concat(ifCondNode.Children.SelectMany(_child => selectIfBits(_child, slave)));
            }
            else
            {
                return selectIfBits(ifCondNode.AllHands, slave);
            }
        }

        private static IEnumerable<ProgramData.Bit> selectIfBits(IEnumerable<string> hands, ProgramData.Slave slave)
        {
            // Each hand is split by CollectArgs, and only the string pieces are kept. Pieces that
            // do not parse as a bit expression for the given slave are skipped without error.
            var _args = hands
                .SelectMany(_hand => CollectArgs(_hand))
                .Where(_arg => _arg is string)
                .Cast<string>()
                ;

            foreach (var _h in _args)
            {
                if (ProgramData.TryParseBitExpression(_h, out ProgramData.Bit _bit, slave))
                {
                    yield return _bit;
                }
            }
        }

        private static IEnumerable<IfCondNode> createIfCondTree(string expr)
        {
            string
                _trimmedExpr    = expr.TrimParenthesises();

            // 1. Search by ||. if the splitted strings are more than one, return a node for each.
            var _orSplit    = _trimmedExpr.NakedSplit("||");

            if (_orSplit.MoreThanOne())
            {
                // Each OR part is parsed recursively, so any && inside a part is handled there,
                // and the results are joined into one list of alternatives.
                return _orSplit.SelectMany(createIfCondTree);
            }

            // 2. Search by &&. if the splitted strings are more than one, chain them under the first node.
            var _andSplit = _trimmedExpr.NakedSplit("&&");

            // If the first part yields one node A and the second yields B and C, the combinations
            // are A,B and A,C. The seed of one empty array makes the number of combinations the
            // product of the alternative counts per part, so two parts with two alternatives each
            // give four chains.
            if (_andSplit.MoreThanOne())
            {
                // Each part may give several OR-ed nodes; every combination of one node per part
                // becomes its own chain under a new head node.
                var _combos     = _andSplit.Aggregate(
                    new[] { new IfCondNode[0] }.AsEnumerable(),
                    (_acc, _part) => _acc.SelectMany(_prev => createIfCondTree(_part)
                        .Select(_alt => _prev.Concat(new[] { _alt }).ToArray())));

                return _combos.Select(_nodes =>
                {
                    // The head is a new node parsed from the first node's Expr. It takes over that
                    // node's children, and the remaining nodes of the combination are added as
                    // further children. With A,B this gives a head for A whose children are A's
                    // own children plus B.
                    var _node   = IfCondNode.Create(_nodes[0].Expr);

                    _node.AddChildren(_nodes[0].Children.Concat(_nodes.Skip(1)));
                    return _node;
                }).ToArray();
            }

            // 3. Create a single node from the expression.
            return new[] { IfCondNode.Create(_trimmedExpr) };
        }
    }
}
