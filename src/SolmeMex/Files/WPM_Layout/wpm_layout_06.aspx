<h2>@@@Title@@@</h2>
<h3>First section</h3>
<p>Section text.</p>
<h3>Second section</h3>
<p>Section text.</p>
<h3>Third section</h3>
<p>Section text.</p>
