namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Named delegate shapes shared across panels, grouped by how many values they return and take.
    /// </summary>
    public static class GenericDelegates
    {
        #region Delegates

        /// <summary>
        /// Generic delegate for no inputs/no outputs
        /// </summary>
        public delegate void NoOutputNoInput();

        /// <summary>
        /// Generic delegate for no outputs and one input
        /// </summary>
        /// <typeparam name="TInput">First input object type</typeparam>
        /// <param name="input1">First input object</param>
        public delegate void NoOutputOneInput<TInput>(TInput input1);

        /// <summary>
        /// Generic delegate for one output and no inputs
        /// </summary>
        /// <typeparam name="TOutput">First output object</typeparam>
        /// <returns>A reference to a new object of type TOutput</returns>
        public delegate TOutput OneOutputNoInput<TOutput>();

        /// <summary>
        /// Generic delegate for one output and one input
        /// </summary>
        /// <typeparam name="TOutput">First output object</typeparam>
        /// <typeparam name="TInput">First input object type</typeparam>
        /// <param name="input1">First input object</param>
        /// <returns>A reference to a new object of type TOutput</returns>
        public delegate TOutput OneOutputOneInput<TOutput, TInput>(TInput input1);

        /// <summary>
        /// Generic delegate for no outputs and two inputs
        /// </summary>
        /// <typeparam name="TInput">First input object type</typeparam>
        /// <typeparam name="TInput2">Second input object type</typeparam>
        /// <param name="input1">First input object</param>
        /// <param name="input2">Second input object</param>
        public delegate void NoOutputTwoInputs<TInput, TInput2>(TInput input1, TInput2 input2);

        /// <summary>
        /// Generic delegate for one output and two inputs
        /// </summary>
        /// <typeparam name="TOutput">First output object</typeparam>
        /// <typeparam name="TInput">First input object type</typeparam>
        /// <typeparam name="TInput2">Second input object type</typeparam>
        /// <param name="input1">First input object</param>
        /// <param name="input2">Second input object</param>
        /// <returns>A reference to a new object of type TOutput</returns>
        public delegate TOutput OneOutputTwoInputs<TOutput, TInput, TInput2>(TInput input1, TInput2 input2);

        /// <summary>
        /// Generic delegate for no outputs and three inputs
        /// </summary>
        /// <typeparam name="TInput">First input object type</typeparam>
        /// <typeparam name="TInput2">Second input object type</typeparam>
        /// <typeparam name="TInput3">Third input object type</typeparam>
        /// <param name="input1">First input object</param>
        /// <param name="input2">Second input object</param>
        /// <param name="input3">Third input object</param>
        public delegate void NoOutputThreeInputs<TInput, TInput2, TInput3>(TInput input1, TInput2 input2, TInput3 input3);

        /// <summary>
        /// Generic delegate for one output and three inputs
        /// </summary>
        /// <typeparam name="TOutput">First output object</typeparam>
        /// <typeparam name="TInput">First input object type</typeparam>
        /// <typeparam name="TInput2">Second input object type</typeparam>
        /// <typeparam name="TInput3">Third input object type</typeparam>
        /// <param name="input1">First input object</param>
        /// <param name="input2">Second input object</param>
        /// <param name="input3">Third input object</param>
        /// <returns>A reference to a new object of type TOutput</returns>
        public delegate TOutput OneOutputThreeInputs<TOutput, TInput, TInput2, TInput3>(TInput input1, TInput2 input2, TInput3 input3);

        /// <summary>
        /// Generic delegate for one output and four inputs
        /// </summary>
        /// <typeparam name="TOutput">First output object</typeparam>
        /// <typeparam name="TInput">First input object type</typeparam>
        /// <typeparam name="TInput2">Second input object type</typeparam>
        /// <typeparam name="TInput3">Third input object type</typeparam>
        /// <typeparam name="TInput4">Forth input object type</typeparam>
        /// <param name="input1">First input object</param>
        /// <param name="input2">Second input object</param>
        /// <param name="input3">Third input object</param>
        /// <param name="input4">Forth input object</param>
        /// <returns>A reference to a new object of type TOutput</returns>
        public delegate TOutput OneOutputFourInputs<TOutput, TInput, TInput2, TInput3, TInput4>(TInput input1, TInput2 input2, TInput3 input3, TInput4 input4);
        #endregion
    }
}
